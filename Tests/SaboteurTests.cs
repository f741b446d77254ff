using System.Linq;
using Newtonsoft.Json;
using Saboteur.Logic;
using Xunit;

namespace Tests
{
	// One class, so its tests run one at a time: Turn.BoardCard reads the last Logic made.
	public class SaboteurTests
	{
		/// <summary>
		/// A null item makes a plain path card.
		/// </summary>
		static CardValue path(BoardPath path) => new CardValue(path, null);

		/// <summary>
		/// Players[1] is user 2, the saboteur; users 1 and 3 dig.
		/// </summary>
		static (Rules rules, Logic logic) game()
		{
			var rules = new Rules();
			rules.Logic.Players.Add(new Player { UserID = 1, Role = Role.Digger });
			rules.Logic.Players.Add(new Player { UserID = 2, Role = Role.Saboteur });
			rules.Logic.Players.Add(new Player { UserID = 3, Role = Role.Digger });
			return (rules, rules.Logic);
		}

		[Fact]
		public void InitializePutsFinishCardsInThePileForEveryTable()
		{
			foreach (var mode in new[] { RulesMode.Standard, RulesMode.Deluxe })
				for (var players = 2; players <= 8; players++)
				{
					var deck = new Deck { Mode = mode };
					deck.Initialize(players);
					var finishes = deck.Cards.Where(c => c.PathItem == BoardPathItem.Gold || c.PathItem == BoardPathItem.Rocks).ToList();
					Assert.Equal(3, finishes.Count);
					// Each finish card's Path1 has three entries.
					Assert.All(finishes, c => Assert.Equal(3, c.Path1.Value.Count()));
					Assert.All(deck.Cards, c => Assert.NotEqual(0, c.Id));
					// A standard table of two has only two role cards.
					Assert.Equal(mode == RulesMode.Standard && players == 2 ? 2 : 3, deck.Cards.Count(c => c.Role != null));
				}
		}

		[Fact]
		public void PathCardLandsOnTheBoardAsTurnedAndRaisesTheMark()
		{
			var (rules, logic) = game();
			var straight = new Turn(1, path(BoardPath.Left | BoardPath.Top), 6, 1);
			rules.MakeTurn(straight);
			Assert.Equal(BoardPath.Left | BoardPath.Top, logic.Board[6, 1].Path1);
			Assert.Same(logic.Board[6, 1], straight.BoardCard);
			Assert.Equal(1, logic.Board.BoardStructureMark);

			rules.MakeTurn(new Turn(1, path(BoardPath.Left | BoardPath.Top | BoardPath.Center), 7, 1, true));
			// Turning swaps each side for its opposite and keeps Center: Left|Top|Center becomes
			// Right|Bottom|Center.
			Assert.Equal(BoardPath.Right | BoardPath.Bottom | BoardPath.Center, logic.Board[7, 1].Path1);
			// The mark grows by one per placed card.
			Assert.Equal(2, logic.Board.BoardStructureMark);
			// The entrance at 6,0 stays in place.
			Assert.True(logic.Board[6, 0].IsEnter);
		}

		[Fact]
		public void TurnKeepsItsCardPlaceAndTargetThroughJson()
		{
			var card = path(BoardPath.Left | BoardPath.Top);
			var placed = JsonConvert.DeserializeObject<Turn>(JsonConvert.SerializeObject(new Turn(1, card, 6, 2, true)));
			Assert.Equal((1, card.Id, BoardPath.Left | BoardPath.Top, 6, 2, true), (placed.UserID, placed.Card.Id, placed.Card.Path1.Value, placed.Column, placed.Row, placed.Rotate));
			var aimed = JsonConvert.DeserializeObject<Turn>(JsonConvert.SerializeObject(new Turn(1, new CardValue(Instrument.Lamp), 3)));
			Assert.Equal((Instrument.Lamp, 3), (aimed.Card.Instrument.Value, aimed.TargetUserID));
		}

		[Fact]
		public void LineToAFinishGetsItsDistances()
		{
			var (rules, logic) = game();
			for (var row = 1; row < 9; row++)
				rules.MakeTurn(new Turn(1, path(BoardPath.Top | BoardPath.Bottom), 6, row));
			rules.MakeTurn(new Turn(1, path(BoardPath.Left | BoardPath.Right), 5, 9));
			// 254 marks a cell with no route to a finish yet, even though the line runs down to
			// row 9.
			Assert.Equal(254, logic.Board.GetDistance(6, 1));

			// The dead-end card at 6,9 joins the line to a finish.
			rules.MakeTurn(new Turn(1, path(BoardPath.AllDeadEnds), 6, 9));
			var board = logic.Board;
			Assert.Equal(0, board.GetFinishDistance(6, 9));
			Assert.Equal(1, board.GetFinishDistance(5, 9));
			Assert.Equal(-1, board[6, 9].FinishDistance);
			Assert.Null(board.GetFinishDistance(6, 8));
			for (var row = 1; row <= 9; row++)
				Assert.Equal(9 - row, board.GetDistance(6, row));
			Assert.Equal(1, board.GetDistance(5, 9));
			// 7,9 stays unreached at 254.
			Assert.Equal(254, board.GetDistance(7, 9));
		}

		[Fact]
		public void InstrumentCardsBreakAndRepairTheTargetsInstruments()
		{
			var (rules, logic) = game();
			rules.MakeTurn(new Turn(1, new CardValue(Instrument.Pike | Instrument.Lamp | Instrument.Sabotage), 2));
			// Breaking Pike and Lamp leaves user 2 with only Truck; user 1 keeps All.
			Assert.Equal(Instrument.Truck, logic.Players[1].Instrument);
			Assert.Equal(Instrument.All, logic.Players[0].Instrument);
			Assert.True(logic.IsCustomMoveAction);

			rules.MakeTurn(new Turn(1, new CardValue(Instrument.Lamp), 2));
			Assert.Equal(Instrument.Truck | Instrument.Lamp, logic.Players[1].Instrument);
			Assert.True(logic.IsCustomMoveAction);

			rules.MakeTurn(new Turn(1, path(BoardPath.Top | BoardPath.Bottom), 6, 1));
			// Instrument turns set IsCustomMoveAction, and a path card clears it.
			Assert.False(logic.IsCustomMoveAction);
		}

		[Fact]
		public void RockfallEmptiesACellHoldingAPathCardButNotTheEntranceAndMapIsCustom()
		{
			var (rules, logic) = game();
			rules.MakeTurn(new Turn(1, path(BoardPath.Top | BoardPath.Bottom), 6, 1));
			rules.MakeTurn(new Turn(1, new CardValue(BoardAction.Rockfall), 6, 1));
			// Rockfall empties a path cell, leaving Id 0, and is not a custom move.
			Assert.Equal(0, logic.Board[6, 1].Id);
			Assert.False(logic.IsCustomMoveAction);

			// Rockfall on the entrance leaves it standing and counts as a custom move.
			rules.MakeTurn(new Turn(1, new CardValue(BoardAction.Rockfall), 6, 0));
			Assert.True(logic.Board[6, 0].IsEnter);
			Assert.True(logic.IsCustomMoveAction);

			rules.MakeTurn(new Turn(1, new CardValue(BoardAction.Map)));
			Assert.True(logic.IsCustomMoveAction);
		}

		static int[] targets(Logic logic, int userId, Instrument instrument) =>
			logic.GetCandidateTurns(userId, new[] { new CardValue(instrument) }).Select(t => t.TargetUserID).ToArray();

		[Fact]
		public void CandidateTurnsAimWhereTheCardKindSays()
		{
			var (rules, logic) = game();
			rules.MakeTurn(new Turn(1, path(BoardPath.Left | BoardPath.Top), 6, 1));
			var turned = path(BoardPath.Right | BoardPath.Bottom);

			var digger = Assert.Single(logic.GetCandidateTurns(1, new[] { turned }));
			// The digger is offered the card rotated; the saboteur gets it as is.
			Assert.Equal((6, 1, true), (digger.Column, digger.Row, digger.Rotate));
			var saboteur = Assert.Single(logic.GetCandidateTurns(2, new[] { turned }));
			Assert.Equal((6, 1, false), (saboteur.Column, saboteur.Row, saboteur.Rotate));

			Assert.Equal(new[] { -1, -2, -3 }, targets(logic, 1, Instrument.Pike | Instrument.Lamp | Instrument.Sabotage));
			// The saboteur's own id and the id equal to its role number are left out.
			Assert.Equal(new[] { -1, -2, -3, 3 }, targets(logic, 2, Instrument.Sabotage));
			// With nobody's instruments broken, a repair card has no target.
			Assert.Empty(targets(logic, 2, Instrument.All));

			// Gem and GreenDoor cards get the repair turns as well, turned as the role says.
			var gem = new CardValue(BoardPath.NoPath, BoardPathItem.Gem);
			logic.SetCell(6, 3, new CardValue(BoardPath.NoPath, BoardPathItem.Gem));
			// Both gem candidates are rotated for the digger.
			Assert.Equal(new[] { true, true }, logic.GetCandidateTurns(1, new[] { gem }).Select(t => t.Rotate));
		}

		[Fact]
		public void InstrumentTurnChangesWhatTheComputerPlayerOffers()
		{
			var (rules, logic) = game();
			rules.MakeTurn(new Turn(1, new CardValue(Instrument.Pike | Instrument.Lamp | Instrument.Sabotage), 3));

			// After user 3 is broken, the saboteur's repair card is offered only for user 3. The
			// digger's repair card and the saboteur's Lamp card get no targets.
			Assert.Equal(new[] { 3 }, targets(logic, 2, Instrument.All));
			Assert.Empty(targets(logic, 1, Instrument.All));
			Assert.Empty(targets(logic, 2, Instrument.Lamp));

			var deluxe = new Rules();
			deluxe.Logic.Deck.Mode = RulesMode.Deluxe;
			deluxe.Logic.Players.Add(new Player { UserID = 2, Role = Role.Saboteur });
			deluxe.Logic.Players.Add(new Player { UserID = 5, Role = Role.Boss });
			// In deluxe mode a saboteur's broken Boss becomes its repair target, and the Boss aims
			// breaking cards at -1, -2 and -3.
			deluxe.MakeTurn(new Turn(2, new CardValue(Instrument.Pike | Instrument.Sabotage), 5));
			Assert.Equal(new[] { 5 }, targets(deluxe.Logic, 2, Instrument.All));
			Assert.Equal(new[] { -1, -2, -3 }, targets(deluxe.Logic, 5, Instrument.Pike | Instrument.Lamp | Instrument.Sabotage));
		}
	}
}
