/*
 * Exercises each player-facing job of the game from start to finish through the Play helpers.
 * Every test but the last begins with Play.Start or Play.NewGame, which build the scene with
 * Scene.Build. The game is then driven with the host's typed commands: send, type, wait, mouse and
 * look. Each test checks either the printed output or the scene dump that look returns, and
 * controller state reached through GetInstance. Timing rests on game-time waits, so each assertion
 * comes after a wait long enough for the transition it checks. The assembly disables parallel test
 * runs, so the shared world is never driven by two tests at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each from the program's start, driven as the host drives it.
/// </summary>
public class JobTests {

	[Fact]
	public void StartShowsTitleScreenWithVersionAndLoginForm() {
		// Play.Start builds the scene and then lets 1.5 seconds of game time pass, so the returned
		// output already holds the analytics hit sent for the login screen.
		string output = Play.Start( );
		string look = Play.Look( );
		Assert.Contains( "Analytics: screen /Login", output );
		Assert.Contains( "TitleScreen/Version: \"Beta 1.2\"", look );
		Assert.Contains( "TitleScreen/LoginForm/Username: []", look );
		// The register form must not appear in the dump until ShowRegisterForm is sent, which
		// Play.Register does.
		Assert.DoesNotContain( "RegisterForm", look );

		// Analytics reads the game's version in its Start, whichever of the two starts first.
		World.Reset( );
		// World.Reset clears the built scene, so only the two objects made here take part, and in
		// this case the analytics object is created and enabled before the game controller exists.
		AnalyticsController analytics = new GameObject( "Analytics" ).AddComponent<AnalyticsController>( );
		analytics.ga = analytics.gameObject.AddComponent<GoogleAnalyticsV4>( );
		analytics.isEnabled = true;
		GameController game = new GameObject( "Game" ).AddComponent<GameController>( );
		// buildVersion is assigned after both components exist but before any frame runs, so
		// whichever Start reads it sees 2.5.
		game.buildVersion = 2.5f;
		game.version = new GameObject( "Version" ).AddComponent<Text>( );
		// A single 0.1-second frame runs both Start methods. The expected text comes from the same
		// float ToString call, so the check holds whatever the culture's decimal separator is.
		World.Frame( 0.1f );
		Assert.Equal( game.buildVersion.ToString( ), analytics.ga.bundleVersion );
	}

	[Fact]
	public void RegisterMakesAccountAndSubscribesToMailList() {
		Play.Start( );
		// Play.Register opens the register form and waits 1.1 seconds. It then types a username,
		// an email built from that username and a password, submits the form and waits one more
		// second.
		string output = Play.Register( "bob" );
		// The test requires the username merge-field line to come after the subscription line, so
		// it compares positions rather than using Contains. The whole output is passed as the
		// failure message so the full log is shown.
		int subscribed = output.IndexOf( "MailList: subscribed bob@mail.example (bob)" );
		Assert.True( subscribed >= 0, output );
		Assert.True( output.IndexOf( "MailList: bob@mail.example UNAME = bob" ) > subscribed, output );
		Assert.Contains( "PlayerScreen/Name: \"bob\"", Play.Look( ) );
	}

	[Fact]
	public void LoginShowsPlayerScreenWithStatsAndLeaderboards() {
		Play.Start( );
		// Play.Account creates the account and its statistics directly through the client API
		// before the login, so the player screen has stored values to show.
		Play.Account( "ann", new Dictionary<string, int> { { "Power", 450 }, { "WeeklyPower", 120 }, { "Wins", 3 } } );
		Play.Login( "ann", "secret" );
		string look = Play.Look( );
		Assert.Contains( "PlayerScreen/Name: \"ann\"", look );
		Assert.Contains( "PlayerScreen/PowerGage/Value: \"450\"", look );
		// With Power 450 the test expects a gage range of 400 to 600, and three wins give Level 2,
		// in line with the level rule that RuleTests drives through SetWins.
		Assert.Equal( 400, PlayerController.GetInstance( ).gage.min );
		Assert.Equal( 600, PlayerController.GetInstance( ).gage.max );
		Assert.Contains( "PlayerScreen/LevelUp/Level: \"Level 2\"", look );
		// The global board shows Power and the weekly board shows WeeklyPower, which is why the
		// two rows differ for the same player.
		Assert.Contains( "PlayerScreen/GlobalBoard/Row/Power: \"450\"", look );
		Assert.Contains( "PlayerScreen/WeeklyBoard/Row/Power: \"120\"", look );
	}

	[Fact]
	public void LeaderboardShowsFiveAroundYouRankedFromOneWithYourRowHighlighted() {
		Play.Start( );
		// Eight accounts with Power 100 to 800, plus ann at 450, rank as p8, p7, p6, p5, ann, p4,
		// p3, p2, p1, which makes ann fifth. The board shows the five rows centred on her, ranks 3
		// to 7, numbered from 1.
		for( int i = 1; i <= 8; i++ ) {
			Play.Account( "p" + i, new Dictionary<string, int> { { "Power", 100 * i } } );
		}
		Play.Account( "ann", new Dictionary<string, int> { { "Power", 450 } } );
		Play.Login( "ann", "secret" );
		List<LeaderboardRow> rows = PlayerController.GetInstance( ).globalLeaders.rows;
		Assert.Equal( new[] { "3", "4", "5", "6", "7" }, rows.Select( r => r.rank.text ) );
		Assert.Equal( new[] { "p6", "p5", "ann", "p4", "p3" }, rows.Select( r => r.player.text ) );
		// Only ann's row, in the middle at index 2, uses the highlight colour; the first row keeps
		// the normal colour.
		Assert.Equal( rows[2].colorHighlight, rows[2].player.color );
		Assert.Equal( rows[0].colorNormal, rows[0].player.color );
	}

	[Fact]
	public void ChangingTheNameSavesAndShowsItWithCarouselItemZero() {
		Play.Start( );
		Play.Register( "bob" );
		// Moving the carousel to item 1 first gives the later check its meaning: once the name is
		// saved, only Item0 may be shown.
		Play.Do( "send Carousel Next", "send PlayerScreen ShowCharacterSelection", "wait 1" );
		// The type command fills the CharacterName input and SetCharacterName submits it; 1.5
		// seconds covers the save and the screen update.
		Play.Do( "type CharacterName Hero", "send CharacterName SetCharacterName", "wait 1.5" );
		string look = Play.Look( );
		Assert.Contains( "PlayerScreen/Name: \"Hero\"", look );
		Assert.Contains( "Carousel/Item0", look );
		Assert.DoesNotContain( "Carousel/Item1", look );
		Assert.Equal( "Hero", PlayFabManager.GetInstance( ).displayName );
		// Typing nothing and submitting prints nothing, and both the shown name and the saved
		// displayName stay Hero, so an empty name is ignored.
		Assert.Equal( "", Play.Do( "type CharacterName", "send CharacterName SetCharacterName", "wait 1" ) );
		Assert.Contains( "PlayerScreen/Name: \"Hero\"", Play.Look( ) );
		Assert.Equal( "Hero", PlayFabManager.GetInstance( ).displayName );
	}

	[Fact]
	public void CarouselWrapsBothWays() {
		Play.Start( );
		Play.Register( "bob" );
		// The carousel has items 0 to 2 here, so Prev from 0 wraps to 2.
		Play.Do( "send Carousel Prev", "wait 1.2" );
		Assert.Equal( 2, PlayerController.GetInstance( ).carousel.index );
		Assert.Contains( "Carousel/Item2", Play.Look( ) );
		// Next from 2 wraps to 0, and ShowItem 1 then jumps straight to index 1.
		Play.Do( "send Carousel Next", "send Carousel ShowItem 1", "wait 1.2" );
		Assert.Equal( 1, PlayerController.GetInstance( ).carousel.index );
		// With no wait in between, two Next calls go from 1 to 2 and wrap to 0, so the index
		// changes at once rather than after the animation.
		Play.Do( "send Carousel Next", "send Carousel Next" );
		Assert.Equal( 0, PlayerController.GetInstance( ).carousel.index );
	}

	[Fact]
	public void NewGameDealsTheTableAndMovesTheGlowToYou() {
		// Play.NewGame starts the game, registers bob and swaps in a drop table if rows are given.
		// It then opens the game screen and waits 1.5 seconds.
		string output = Play.NewGame( );
		string look = Play.Look( );
		Assert.Contains( "Analytics: screen /Table", output );
		// Sixteen dealt cards must sit undone in the grid's slots and must also show face up in
		// the dump with the CardFront sprite.
		Assert.Equal( 16, Play.Table.grid.slots.Count( s => s.card != null && !s.card.isDone ) );
		Assert.Equal( 16, look.Split( '\n' ).Count( l => l.Contains( "/Card: <Themes/CardFront>" ) && l.Contains( "Grid/Slot" ) ) );
		Assert.Contains( "GameScreen/MainMonster/TitleGroup/Title: \"Goblin\"", look );
		// Your name is shown upper-cased, and a computer player's title is one of its AI's names,
		// also upper-cased.
		Assert.Contains( "GameScreen/You/Name: \"BOB\"", look );
		Player cpu = Play.Table.players[1];
		Assert.Contains( cpu.title.text, cpu.ai.names.Select( n => n.ToUpper( ) ) );
		// The turn glow sits on your own glow point and your turn is on, so play begins with you.
		Assert.Equal( Play.You.glow.position, Play.Table.glow.transform.position );
		Assert.True( Play.You.isTurnOn );
	}

	[Fact]
	public void PickingACardFlipsItAndOpensThePopup() {
		// Two rows, with powers 5 and 30 and the same drop rate, so the power-30 card is found by
		// predicate.
		Play.NewGame( "Sword;Rusty Sword;5;8\nSword;Hero Blade;30;8" );
		TableCard strong = Play.Card( c => c.power == 30 );
		// After a 1-second wait the flip is still running and the card is not done; 2.5 more
		// seconds finish it.
		Play.Pick( strong, 1f );
		Assert.False( strong.isDone );
		Play.Do( "wait 2.5" );
		Assert.True( strong.isDone );
		string look = Play.Look( );
		Assert.Contains( "GameScreen/Popup/Title: \"Hero Blade\"", look );
		Assert.Contains( "GameScreen/Popup/Power: \"30\"", look );
		// With a free item slot Equip is open and Destroy is locked, the popup rule that RuleTests
		// checks in detail.
		Assert.False( Play.Table.popup.equipBtn.isLocked );
		Assert.True( Play.Table.popup.destroyBtn.isLocked );
	}

	[Fact]
	public void EquipAddsTheItemKillsWeakMonstersAndPassesTheTurn() {
		Play.NewGame( "Axe;Battle Axe;10;16" );
		Play.Pick( Play.Card( ) );
		// Equipping raises your power to 10, which kills the Goblin. The kill sends its own
		// analytics screen, and the event popup names the dead monster.
		string output = Play.Do( "send Popup/Equip EquipCard", "wait 2" );
		Assert.Equal( 10, Play.You.power );
		Assert.Contains( "Analytics: screen /Table/MonsterKill", output );
		string look = Play.Look( );
		// The held item is shown with a sprite named from its type and power.
		Assert.Contains( "GameScreen/You/Item0/Card: <Items/Axe-10>", look );
		Assert.Contains( "EventPopup/Text: \"Goblin\"", look );
		Assert.Contains( "GameScreen/MainMonster/TitleGroup/Title: \"Troll\"", look );
		// Play.Until polls every half second, for at most 5 seconds of game time, until the turn
		// passes to player 1.
		Play.Until( ( ) => Play.Table.turn != 0, 5 );
		Assert.Equal( 1, Play.Table.turn );
	}

	[Fact]
	public void ComputerPlayersTakeTheirTurnsAndPick() {
		Play.NewGame( "Sword;Rusty Sword;5;16" );
		Play.Pick( Play.Card( ) );
		Play.Do( "send Popup/Equip EquipCard" );
		Player cpu = Play.Table.players[1];
		// Player 1 picks and equips a 5-power sword by itself, and its held item is shown with the
		// card back sprite rather than the front.
		Play.Until( ( ) => cpu.power > 0, 8 );
		Assert.Equal( 1, Play.Table.turn );
		Assert.Equal( 5, cpu.power );
		Assert.Contains( "GameScreen/Cpu1/Item0/Card: <Themes/CardBack>", Play.Do( "wait 1", "look" ) );
		// Once both computer players have played, the turn comes back to you and player 2 also
		// holds 5 power.
		Play.Until( ( ) => Play.Table.turn == 0, 10 );
		Assert.Equal( 5, Play.Table.players[2].power );
	}

	[Fact]
	public void IceSpellFreezesAComputerPlayer() {
		Play.NewGame( );
		Spell ice = Play.You.spells[0];
		// InitSpell starts aiming and the mouse command places the pointer at 300, 200. The
		// 0.6-second wait lets the aiming line and the target rings appear.
		Play.Do( "send You/IceSpell InitSpell", "mouse 300 200", "wait 0.6" );
		Assert.Equal( new Vector3( 300, 200, 0 ), ice.pointer.transform.position );
		Assert.Contains( "Lines/spell-line: <Lines/Line>", Play.Look( ) );
		Assert.Contains( "Cpu1/SpellTarget/Ring", Play.Look( ) );
		// The trigger call puts the pointer on player 1's target, and the release then casts the
		// spell. The result is freeze 2, a consumed spell and an icon switched to the consumed
		// sprite.
		Play.Do( "send IcePointer OnTriggerEnter2D Cpu1/SpellTarget", "send You/IceSpell ReleaseSpell", "wait 1" );
		Assert.Equal( 2, Play.Table.players[1].freeze );
		Assert.True( ice.isConsumed );
		Assert.Contains( "GameScreen/You/IceSpell: <Spells/IceSpell-consumed>", Play.Look( ) );
	}

	[Fact]
	public void PoisonSpellTurnsATableCardIntoATrap() {
		Play.NewGame( );
		TableCard card = Play.Card( );
		// The poison pointer is sent onto the chosen card's spell target, found by its full scene
		// path, before the release.
		Play.Do( "send You/PoisonSpell InitSpell", "wait 0.6", "send PoisonPointer OnTriggerEnter2D " + Play.PathOf( card.spellTarget ), "send You/PoisonSpell ReleaseSpell" );
		Assert.Equal( "Poison", card.type );
		Assert.Equal( "Poison Trap", card.title );
		Assert.Equal( 5, card.power );
		Assert.True( Play.You.spells[1].isConsumed );
	}

	[Fact]
	public void WinningShowsTheScoreThenSavesPowerAndWins() {
		// A 50-power blade beats every monster, the strongest being the 45-power Dragon, so a
		// single pick wins the game.
		Play.NewGame( "Sword;Hero Blade;50;16" );
		Play.Pick( Play.Card( ), 3f );
		Play.Do( "send Popup/Equip EquipCard" );
		// The score equals the final power, 50, and Play.Until waits up to 12 seconds for it.
		Play.Until( ( ) => GameOverController.GetInstance( ).score.text == "50", 12 );
		string look = Play.Look( );
		Assert.Contains( "GameOverScreen/Content/Description: \"Congratulations! You completed your dungeon!\"", look );
		Assert.Contains( "GameOverScreen/Content/Score: \"50\"", look );
		// Six more seconds let the game save its statistics and return to the player screen; a
		// single win gives level 1 in the mail-list update.
		string output = Play.Do( "wait 6" );
		Assert.Contains( "MailList: bob@mail.example LEVEL = 1", output );
		look = Play.Look( );
		Assert.Contains( "PlayerScreen/PowerGage/Value: \"50\"", look );
		Assert.Contains( "PlayerScreen/GlobalBoard/Row/Power: \"50\"", look );
		Assert.Contains( "PlayerScreen/LevelUp/Level: \"Level 1\"", look );
		Assert.Equal( 50, Play.Stat( "bob", "Power" ) );
		Assert.Equal( 50, Play.Stat( "bob", "WeeklyPower" ) );
		Assert.Equal( 1, Play.Stat( "bob", "Wins" ) );
	}

	[Fact]
	public void LosingWhenAllCardsAreTurnedShowsOopsAndSavesNothing() {
		Play.NewGame( "Sword;Twig;1;16" );
		// Each half-second step, while it is your turn and undone cards remain, a card is picked
		// and both buttons are sent; only the unlocked one acts. With power 1 nothing dies, so the
		// game ends as a loss once all cards are turned.
		Play.Until( ( ) => {
			if( Play.You.isTurnOn && Play.Table.grid.slots.Any( s => !s.card.isDone ) ) {
				Play.Pick( Play.Card( ) );
				Play.Do( "send Popup/Destroy DestroyCard", "send Popup/Equip EquipCard" );
			}
			return GameOverController.GetInstance( ).description.text != "";
		}, 200 );
		string look = Play.Look( );
		Assert.Contains( "GameOverScreen/Content/Description: \"Oops! You lost this dungeon...\"", look );
		Assert.DoesNotContain( "GameOverScreen/Content/Score", look );
		Play.Do( "wait 4" );
		Assert.Contains( "PlayerScreen/Name", Play.Look( ) );
		// Play.Stat returns -1 when no Wins statistic is found, so the loss wrote none.
		Assert.Equal( -1, Play.Stat( "bob", "Wins" ) );
	}

	[Fact]
	public void QuittingTheTableEndsTheGameAtTheNextTurnChange() {
		Play.NewGame( "Sword;Twig;1;16" );
		// QuitTable does not end the game at once: one second later the game-over description is
		// still empty.
		Play.Do( "send Game QuitTable", "wait 1" );
		Assert.Equal( "", GameOverController.GetInstance( ).description.text );
		Play.Pick( Play.Card( ) );
		// Equipping passes the turn, and at that turn change the quit takes effect, showing a
		// score of 1, which is your power.
		Play.Do( "send Popup/Equip EquipCard" );
		Play.Until( ( ) => GameOverController.GetInstance( ).score.text == "1", 5 );
		Assert.Contains( "GameOverScreen/Content/Score: \"1\"", Play.Do( "wait 0.5", "look" ) );
		Play.Do( "send Game QuitGame" );
		Assert.True( World.quit );
	}

	[Fact]
	public void OpeningTheWebsitePrintsItsUrl() {
		Play.Start( );
		Play.Register( "bob" );
		// OpenWebsite prints the URL it receives as its argument.
		Assert.Contains( "Open URL: http://www.game-site.example", Play.Do( "send Game OpenWebsite http://www.game-site.example" ) );
	}

	[Fact]
	public void NewsletterWebFormSubscribesTheAddress() {
		Play.Start( );
		// RegisterWithWebForm takes the address and the name as its two arguments and prints the
		// subscription.
		Assert.Contains( "Newsletter: subscribed ann@mail.example (ann)", Play.Do( "send MailChimp RegisterWithWebForm ann@mail.example ann" ) );
	}

	[Fact]
	public void UiBehavioursReactToHoverLockFocusAndTime() {
		Play.Start( );
		Play.Register( "bob" );
		// Hovering the Play button sets its hover colour and plays its sound within 0.3 seconds,
		// and hovering the website link fades it to alpha 0.6.
		Play.Do( "send PlayerScreen/Play OnMouseOver", "wait 0.3" );
		GameObject play = GameObject.Find( "PlayerScreen/Play" );
		Assert.Equal( play.GetComponent<LargeButton>( ).colorHover, play.GetComponent<RawImage>( ).color );
		Assert.True( play.GetComponent<AudioSource>( ).isPlaying );
		Play.Do( "send PlayerScreen/Website OnMouseOver", "wait 0.3" );
		Assert.Equal( 0.6f, GameObject.Find( "PlayerScreen/Website" ).GetComponent<CanvasGroup>( ).alpha, 3 );
		Play.Do( "send Avatar ShowAvatar", "wait 0.6" );
		Assert.Contains( "PlayerScreen/Avatar: <Avatar>", Play.Look( ) );
		// After HideAvatar the avatar is gone from the dump, and HighlightBar gives the level text
		// the bar's highlight colour.
		Play.Do( "send Avatar HideAvatar", "send LevelBar HighlightBar", "wait 0.6" );
		Assert.DoesNotContain( "PlayerScreen/Avatar", Play.Look( ) );
		Assert.Equal( GameObject.Find( "LevelBar" ).GetComponent<LevelBar>( ).colorHighlight, GameObject.Find( "LevelBar/Level" ).GetComponent<Text>( ).color );
		Play.Do( "send Game ShowGameScreen", "wait 1.5" );
		TableCard card = Play.Card( );
		Play.Do( "send " + Play.PathOf( card ) + " OnMouseOver", "wait 0.4" );
		// Hovering a table card scales it to 1.1 within 0.4 seconds.
		Assert.Equal( 1.1f, card.transform.localScale.x, 3 );
		ImgButton equip = Play.Table.popup.equipBtn;
		Play.Do( "send Popup/Equip SetFocus" );
		Assert.True( equip.glow.activeSelf );
		// Once locked, the Equip button refuses RemoveFocus and prints that it takes no input.
		equip.Lock( );
		Assert.Contains( "takes no input", Play.Do( "send Popup/Equip RemoveFocus" ) );
		// Only the click prompt exists in this run, not the tap prompt.
		Assert.False( GameObject.Find( "TapToPlay" ) != null );
		Assert.True( GameObject.Find( "ClickToPlay" ) != null );
		// The title logo has turned more than 10 degrees about y. The torch's flicker keeps its
		// intensity between 0.6 and 1.4 and has moved it off 1.
		Assert.True( GameObject.Find( "TitleScreen/Logo" ).transform.localEulerAngles.y > 10 );
		Light torch = GameObject.Find( "Torch" ).GetComponent<Light>( );
		Assert.InRange( torch.GetComponent<Flicker>( ).intensity, 0.6f, 1.4f );
		Assert.NotEqual( 1f, torch.intensity );
	}

	[Fact]
	public void DropTableParsingSkipsTheHeaderAndDropsShortRows() {
		// The first line is a header and is skipped, the two-field row is dropped and the trailing
		// newline adds nothing, so one row remains, with name Blade, power 5 and drop rate 3.
		List<ItemData> items = DataController.ParseDropTable( "type;name;power;dropRate\nSword;Blade;5;3\nbad;row\n" );
		Assert.Single( items );
		Assert.Equal( "Blade", items[0].name );
		Assert.Equal( 5, items[0].power );
		Assert.Equal( 3, items[0].dropRate );
	}
}
