/*
 * Checks the game rules underneath the jobs by reaching straight into controller state. Tests
 * start through Play, then set fields or call methods such as SetCard, AddItem, NextTurn,
 * PoisonPlayer and SetWins without going through commands. They use waits only where a rule plays
 * out over game time. Holding is the setup the popup test uses: it rewrites your held item powers
 * before a card is taken.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the popup's choice, items and power, kills, turns, the game's
/// end, levels, and the errors of log in and register.
/// </summary>
public class RuleTests {

	/// <summary>
	/// Writes the given powers into your first item slots in order, leaving later slots as they
	/// are, and returns the first table card not yet done.
	/// </summary>
	static TableCard Holding(params int[] powers) {
		for( int i = 0; i < powers.Length; i++ ) {
			Play.You.items[i].card.power = powers[i];
		}
		return Play.Card( );
	}

	[Fact]
	public void PopupUnlocksEquipForAFreeSlotOrABetterItemAndOtherwiseOnlyDestroy() {
		Play.NewGame( "Sword;Blade;6;16" );
		TablePopup popup = Play.Table.popup;
		// Every card has power 6. Against held items of 9, 0, 9 Equip opens through the empty
		// slot. Against 9, 5, 9 it opens because 6 beats the 5. Against 9, 6, 9 the weakest item
		// ties, so only Destroy opens.
		popup.SetCard( Holding( 9, 0, 9 ) );
		Assert.False( popup.equipBtn.isLocked );
		Assert.True( popup.destroyBtn.isLocked );
		popup.SetCard( Holding( 9, 5, 9 ) );
		Assert.False( popup.equipBtn.isLocked );
		Assert.True( popup.destroyBtn.isLocked );
		popup.SetCard( Holding( 9, 6, 9 ) );
		Assert.True( popup.equipBtn.isLocked );
		Assert.False( popup.destroyBtn.isLocked );
	}

	[Fact]
	public void PickingAPoisonCardPoisonsYouAndSkipsYourTurns() {
		// Picking the poison card shows it in the popup, locks Equip and sets your poison to 2.
		Play.NewGame( "Poison;Poison Flask;2;16" );
		Play.Pick( Play.Card( ) );
		string look = Play.Look( );
		Assert.Contains( "GameScreen/Popup/Label: \"Poison\"", look );
		Assert.True( Play.Table.popup.equipBtn.isLocked );
		Assert.Equal( 2, Play.You.poison );
		Assert.Contains( "Popup/Equip takes no input now", Play.Do( "send Popup/Equip EquipCard" ) );
		// Destroy passes the turn to player 1, and your poisoned turns are then skipped until the
		// count reaches 0; at that moment it is not your turn.
		Play.Do( "send Popup/Destroy DestroyCard" );
		Assert.Equal( 1, Play.Table.turn );
		Play.Until( ( ) => Play.You.poison == 0, 30 );
		Assert.Equal( 0, Play.You.poison );
		Assert.False( Play.You.isTurnOn );
	}

	[Fact]
	public void ItemsFillAFreeSlotThenReplaceTheWeakestAndPowerIsTheirSum() {
		Play.NewGame( "Sword;Twig;1;16" );
		Player cpu = Play.Table.players[1];
		// Three slots take 3, 5 and 2, then 4 replaces the weakest, the 2. That leaves 3, 5, 4
		// with a total power of 12, and GetUpdatedPower recomputes the same sum.
		int[] powers = { 3, 5, 2, 4 };
		foreach( int p in powers ) {
			TableCard c = Play.Card( );
			c.power = p;
			// Consume marks the card done, so the next Play.Card returns a different card.
			c.Consume( );
			cpu.AddItem( c );
		}
		Assert.Equal( new[] { 3, 5, 4 }, cpu.items.Select( s => s.card.power ) );
		Assert.Equal( 12, cpu.power );
		Assert.Equal( 0, cpu.GetUpdatedPower( ) - 12 );
	}

	[Fact]
	public void KillsTakeEveryMonsterAtOrUnderYourPowerAndShowTheNext() {
		Play.NewGame( "Sword;Hero Blade;25;16" );
		// A 25-power blade kills the Goblin and the Troll but not the 45-power Dragon, which
		// becomes the main monster.
		Play.Pick( Play.Card( ), 3f );
		Play.Do( "send Popup/Equip EquipCard", "wait 4" );
		Assert.Equal( new[] { true, true, false }, Play.Table.monsters.Select( m => m.isDead ) );
		Assert.Equal( "Dragon", Play.Table.mainMonster.title.text );
		Assert.Equal( "45", Play.Table.mainMonster.power.text );
		Play.Until( ( ) => Play.Table.turn != 0, 4 );
		Assert.Equal( 1, Play.Table.turn );
	}

	[Fact]
	public void NextTurnSkipsPoisonedFrozenAndFinishedPlayers() {
		Play.NewGame( );
		List<Player> players = Play.Table.players;
		// Starting from turn 0, player 1 (poison 2) is skipped and drops to 1, and player 2
		// (freeze 1) is skipped and drops to 0. The turn therefore comes back to 0.
		players[1].PoisonPlayer( 2 );
		players[2].FreezePlayer( 1 );
		Play.Table.NextTurn( );
		Assert.Equal( 0, Play.Table.turn );
		Assert.Equal( 1, players[1].poison );
		Assert.Equal( 0, players[2].freeze );
		// With player 1 finished, the next change skips it and lands on player 2, whose freeze is
		// now 0.
		players[1].isGameOver = true;
		Play.Table.NextTurn( );
		Assert.Equal( 2, Play.Table.turn );
	}

	[Fact]
	public void OnlyYouLeftLosesAndAnAbortEndsAtTheNextTurnChange() {
		Play.NewGame( );
		// Power 20 does not help: with both computer players finished, the turn change ends the
		// game as a loss, and the lost-screen hit is sent exactly once.
		Play.You.SetPower( 20 );
		Play.Table.players[1].isGameOver = true;
		Play.Table.players[2].isGameOver = true;
		Play.Table.NextTurn( );
		string output = Play.Do( "wait 2" );
		Assert.Contains( "Oops!", GameOverController.GetInstance( ).description.text );
		Assert.Single( Regex.Matches( output, "/GameOver/Lost" ) );

		// A new game is opened and quit. NextTurn then keeps the turn on 0, and the abort shows a
		// score of 0.
		Play.Do( "wait 4", "send Game ShowGameScreen", "wait 1.5", "send Game QuitTable" );
		Play.Table.NextTurn( );
		Assert.Equal( 0, Play.Table.turn );
		Play.Do( "wait 2" );
		Assert.Equal( "0", GameOverController.GetInstance( ).score.text );
	}

	[Fact]
	public void ANewGameAfterOneEndedOnAnotherTurnStartsOnYoursAndCanBeWon() {
		Play.NewGame( "Sword;Twig;1;16" );
		Play.Pick( Play.Card( ) );
		Play.Do( "send Popup/Equip EquipCard" );
		// The first game is quit while player 1 holds the turn, and after 14 seconds the turn
		// still reads 1.
		Play.Until( ( ) => Play.Table.turn == 1, 5 );
		Play.Do( "send Game QuitTable", "wait 14" );
		Assert.Equal( 1, Play.Table.turn );
		// The next game must still start on your turn, which lets a winning pick finish it.
		Play.Table.dropTable = new TextAsset( "type;name;power;dropRate\nSword;Hero Blade;50;16" );
		Play.Do( "send Game ShowGameScreen", "wait 1.5" );
		Play.Pick( Play.Card( ), 3f );
		Play.Do( "send Popup/Equip EquipCard" );
		Play.Until( ( ) => GameOverController.GetInstance( ).score.text == "50", 12 );
		Assert.Equal( "50", GameOverController.GetInstance( ).score.text );
	}

	[Fact]
	public void LevelComesFromWinsAndAGainIsSentToTheMailList() {
		Play.Start( );
		Play.Register( "bob" );
		LevelUp levelUp = PlayerController.GetInstance( ).levelUp;
		// Four wins give level 2 with a third of the bar filled and send LEVEL = 2. Five wins stay
		// at level 2 with two thirds filled and send no level. Twelve wins reach level 4 with a
		// full bar.
		string output = Play.Do( "send LevelUp SetWins 4", "wait 2.5" );
		Assert.Equal( 2, levelUp.level );
		Assert.Contains( "MailList: bob@mail.example LEVEL = 2", output );
		Assert.Equal( "Level 2", levelUp.playerLevel.text );
		Assert.Equal( 1f / 3f, levelUp.playerProgressBar.fill.localScale.x, 3 );
		output = Play.Do( "send LevelUp SetWins 5", "wait 1" );
		Assert.DoesNotContain( "LEVEL", output );
		Assert.Equal( 2f / 3f, levelUp.playerProgressBar.fill.localScale.x, 3 );
		Play.Do( "send LevelUp SetWins 12", "wait 3" );
		Assert.Equal( 4, levelUp.level );
		Assert.Equal( 1f, levelUp.playerProgressBar.fill.localScale.x, 3 );
	}

	[Fact]
	public void LoginAndRegisterErrorsAreRefusedAndLogged() {
		Play.Start( );
		Play.Account( "ann", new Dictionary<string, int>( ) );
		// A wrong password and an unknown user each print their error and leave the login form on
		// screen.
		Assert.Contains( "Invalid username or password", Play.Login( "ann", "wrong" ) );
		Assert.Contains( "User not found", Play.Login( "nobody", "secret" ) );
		Assert.Contains( "TitleScreen/LoginForm", Play.Look( ) );
		// The register form is not open yet, so sending Register is refused.
		Assert.Contains( "RegisterForm takes no input now", Play.Do( "send RegisterForm Register" ) );
		// Registering a taken name prints the error, subscribes nothing and stays off the player
		// screen; retyping a free name and resending succeeds.
		string output = Play.Register( "ann" );
		Assert.Contains( "Username not available", output );
		Assert.DoesNotContain( "MailList", output );
		Assert.DoesNotContain( "PlayerScreen", Play.Look( ) );
		Play.Do( "type RegisterForm/Username bob", "send RegisterForm Register" );
		Assert.Contains( "PlayerScreen/Name: \"bob\"", Play.Do( "wait 1", "look" ) );
	}

	[Fact]
	public void TweenEndsRunTheirCallbacksAndAFocusPulsesUntilBlurred() {
		Play.NewGame( );
		LineDrawer lines = LineDrawer.GetInstance( );
		lines.DrawLine( "a", Vector3.zero, new Vector3( 3, 4, 0 ) );
		lines.DrawLine( "b", Vector3.zero, new Vector3( 1, 0, 0 ) );
		// A line to 3, 4 is turned atan2(4, 3), which is 53.13 degrees.
		Assert.Equal( 53.13f, GameObject.Find( "Lines/a" ).transform.localEulerAngles.z, 2 );
		// UndrawLine drops the name at once, but the object goes away only after its fade, within
		// 1.6 seconds.
		lines.UndrawLine( "b" );
		Assert.False( lines.LineExists( "b" ) );
		Play.Do( "wait 1.6" );
		Assert.Null( GameObject.Find( "Lines/b" ) );
		// FadeOut(true) removes the remaining lines and afterwards restores the group's alpha to
		// 1.
		lines.FadeOut( true );
		Play.Do( "wait 0.6" );
		Assert.False( lines.LineExists( "a" ) );
		Assert.Equal( 1f, lines.GetComponent<CanvasGroup>( ).alpha );
		SpellTarget target = SpellCaster.GetInstance( ).playerTargets[0];
		// A focused target pulses its scale and reads about 0.8 after 5.5 seconds; after
		// BlurTarget the scale no longer changes.
		target.FocusTarget( );
		Play.Do( "wait 5.5" );
		Assert.Equal( 0.8f, target.transform.localScale.x, 1 );
		target.BlurTarget( );
		float scale = target.transform.localScale.x;
		Play.Do( "wait 0.5" );
		Assert.Equal( scale, target.transform.localScale.x );
	}
}
