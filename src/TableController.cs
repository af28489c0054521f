/*
 * Runs one table game. StartNewGame resets monsters, cards and players, builds the grid from the
 * drop table, shows the first living monster and starts at turn 0. NextTurn passes the turn around
 * the players list, skipping finished players and spending poison or freeze turns. It ends the
 * game on abort, when the main player is the only one left, or when all cards are turned.
 * GameOver, after a delay, hands the main player's power to the game-over screen, where 0 counts
 * as a loss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TableController: MonoBehaviour
{
		private static TableController instance;

		public RawImage background;
		public TablePopup popup;
		public TableGrid grid;
		public Player mainPlayer;
		public List<Monster> monsters;
		public Monster activeMonster;
		public MainMonster mainMonster;
		public TextAsset dropTable;
		public TableContent content;
		public TurnGlow glow;

		public List<Player> players;
		public int turn;
		public bool abort;

		public TableTheme theme;
		public List<TableTheme> themes;

		public TableController()
		{
		}

		public static TableController GetInstance()
		{
				return instance;
		}

		void Start()
		{
				instance = this;
				// The themes list needs at least one entry; the first is the default.
				theme = themes[0];
		}

		void InitMonsters()
		{
				foreach (Player player in players)
				{
						player.SetMonsters(monsters);
				}
		}

		void InitGrid()
		{
				grid.Init(dropTable);
		}

		public void StartNewGame()
		{
				background.texture = theme.background;
				
				ParticleController.GetInstance().Clear();
				
				// Old cards and states are cleared before the monsters and grid are set up again,
				// so nothing from the last game carries over.
				ResetTable();
				InitMonsters();
				InitGrid();
				ShowNextMonster();
				

				turn = 0;
				mainPlayer.isTurnOn = true;
				abort = false;
				
				glow.Reset();
				glow.MoveTo(players[0]);
				glow.Play();
				
				foreach (Player player in players)
				{
						player.UpdateName();
				}
		}

		public void NextTurn()
		{
				// AbortGame only sets this flag, so the game ends at the next turn change.
				if (abort)
				{
						GameOver();
				}
				else
				{
						players[turn].isTurnOn = false;
						players[turn].DisableSpells();

						turn++;

						// Wraps back to the first player: with three players, turn 2 becomes 3 and
						// then 0.
						if (turn > players.Count - 1)
						{
								turn = 0;
						}
						
						// Skipping recurses. A player who is poisoned or frozen loses the turn,
						// and the counter drops by one for each turn skipped. The recursive call
						// finishes the turn change, so this call returns after it.
						if(players[turn].isGameOver){
								NextTurn();
								return;
						}
						
						if (players[turn].poison > 0)
						{
								players[turn].PoisonPlayer(players[turn].poison - 1);
								NextTurn();
								return;
						}

						if (players[turn].freeze > 0)
						{
								players[turn].FreezePlayer(players[turn].freeze - 1);
								NextTurn();
								return;
						}
						
						// Check for last player remaining
						if(players[turn] == mainPlayer && IsLastPlayer(mainPlayer)){
								// Zero power makes the score screen show a loss; the glow still
								// moves below.
								mainPlayer.power = 0;
								GameOver(1.5f);
						}
						// Check if no more cards
						else if(grid.IsAllCardsTurned()){
								mainPlayer.power = 0;
								GameOver(1.5f);
						}

						glow.MoveTo(players[turn]);
				}
		}
		
		public bool IsLastPlayer(Player player){
				List<Player> validPlayers = new List<Player>();
				foreach(Player p in players){
						if(!p.isGameOver){
								validPlayers.Add(p);
						}
				}
				
				// True only when exactly one player is still in the game and that player is the
				// one given.
				if(validPlayers.Count == 1 && validPlayers[0] == player){
						return true;
				}
				
				return false;
		}

		public Player GetCurrentPlayer(){
				return players[turn];
		}

		public void ResetTable()
		{
				foreach (Monster m in monsters)
				{
						m.Reset();
				}
				
				activeMonster = null;
				
				foreach (TableSlot slot in grid.slots)
				{
						if (slot.card != null)
						{
								slot.card.Destroy();
								slot.card = null;
						}
				}

				foreach (Player p in players)
				{
						p.Reset();
				}
		}
		
		public TableCard PickRandomCard(){
				// Returns the first unfinished card in shuffled order, or null when every card is
				// done.
				foreach(TableSlot slot in grid.ShuffleSlots()){
						if(!slot.card.isDone){
								return slot.card;
						}
				}
				
				return null;
		}

		public void ShowNextMonster()
		{
				// Monsters are taken in list order; if all are dead, the main monster is left
				// unchanged.
				foreach (Monster monster in monsters)
				{
						if (!monster.isDead)
						{
								mainMonster.SwapMonster(monster);
								monster.SetReady();
								break;
						}
				}
		}
		
		public void GameOver(float delay = 1.5f){
				glow.Stop();
				
				foreach(Player player in players){
						// Poison and freeze counters on every player are set to zero before the
						// score is shown.
						player.PoisonPlayer(0);
						player.FreezePlayer(0);
				}
				
				StartCoroutine(ShowScore(delay));
		}

		public void AbortGame()
		{
				abort = true;
		}
		
		public IEnumerator ShowScore(float delay){
				yield return new WaitForSeconds(delay);
				GameController.GetInstance ().ShowGameOverScreen (mainPlayer.power); 
		}
}
