using System;
using System.Linq;
using BoardGames;
using Q = Queens.Logic;
using S = Saboteur.Logic;

namespace Example
{
	/// <summary>
	/// Does a game host's part for both games: creates the rules, deals and makes a few turns.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			Saboteur();
			Queens();
		}

		static void Saboteur()
		{
			Console.WriteLine("Saboteur");
			var rules = new S.Rules();
			var logic = rules.Logic;
			// Mode is set before Initialize because the pile it builds depends on the mode.
			logic.Deck.Mode = S.RulesMode.Standard;
			logic.Deck.Initialize(4);
			for (var id = 1; id <= 4; id++)
			{
				// Player 4 is the saboteur, so the breaking and rockfall turns below come from it.
				logic.Players.Add(new S.Player { UserID = id, Role = id == 4 ? S.Role.Saboteur : S.Role.Digger });
				var hand = new S.Hand();
				logic.Deck.Deal(hand, 6);
				Console.WriteLine($"player {id} holds {hand.Cards.Count} cards");
			}

			// Board and action cards report the cell they hit. Instrument cards report the
			// target's instruments, and First needs that target to be among the players.
			void play(S.Turn turn)
			{
				rules.MakeTurn(turn);
				var changed = turn.Card.IsBoardCard || turn.Card.Action != null ? $"cell {turn.Column},{turn.Row}: {turn.BoardCard?.Path1}" : $"player {turn.TargetUserID}: {logic.Players.First(p => p.UserID == turn.TargetUserID).Instrument}";
				Console.WriteLine($"{turn.Card.Path1}{turn.Card.Instrument}{turn.Card.Action} -> {changed}; mark {logic.Board.BoardStructureMark}; custom move {logic.IsCustomMoveAction}");
			}

			play(new S.Turn(1, new S.CardValue(S.BoardPath.Top | S.BoardPath.Bottom, null), 6, 1));
			play(new S.Turn(2, new S.CardValue(S.BoardPath.Left | S.BoardPath.Bottom, null), 6, 2, true));
			// The Sabotage flag makes the card break Pike and Lamp on player 3.
			play(new S.Turn(4, new S.CardValue(S.Instrument.Pike | S.Instrument.Lamp | S.Instrument.Sabotage), 3));
			// A plain instrument card repairs that instrument.
			play(new S.Turn(1, new S.CardValue(S.Instrument.Pike), 3));
			// Rockfall empties the cell filled at 6,2 above.
			play(new S.Turn(4, new S.CardValue(S.BoardAction.Rockfall), 6, 2));
		}

		static void Queens()
		{
			Console.WriteLine("Queens");
			// Queens uses the generic rules class directly; Saboteur has its own Rules type.
			var rules = new GameRulesImpl<Q.Deck, Q.Turn, Q.Logic>();
			var deck = rules.Logic.Deck;
			deck.Initialize(2);
			var hand = new Q.Hand();
			deck.Deal(hand, 5);
			deck.Deal(new Q.Hand(), 5);
			Console.WriteLine($"hand: {string.Join(", ", hand.Cards)}");

			var turn = new Q.Turn();
			turn.Parse("turn 1 26 11".Split(' '));
			rules.MakeTurn(turn);
			var last = rules.Logic.LastTurn;
			Console.WriteLine($"user {last.UserID} played {string.Join(", ", last.Cards)}: attack {last.IsAttack}, partial {last.IsPartial}, take a chance {last.IsTakeAChance}, rose queen {last.IsRoseQueen}");

			var queen = deck.Cards.Last();
			// The queen leaves the pile before the hand gets it, so it is never in both.
			deck.Cards.Remove(queen);
			hand.AddQueen(queen);
			Console.WriteLine($"hand won {queen}: {hand.QueensCount} queen(s); queen pile {deck.QueensCount}");
			hand.RemoveQueen(queen);
			deck.ReturnQueen(queen, 0);
			Console.WriteLine($"{queen} back in the pile: hand {hand.QueensCount} queen(s); queen pile {deck.QueensCount}");
		}
	}
}
