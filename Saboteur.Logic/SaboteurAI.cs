/*
 * Follows the game to propose turns for each player. Per id it keeps a role, current instruments
 * and the finish rows still possible, plus one saboteur suspect and the last board mark seen.
 * Logic feeds it every board and instrument turn through MakeTurn. GetCandidateTurns sorts cards
 * by kind and filters cells or targets by the sign of the id and whether the user is a saboteur;
 * ids -1 to -3 are three Boss entries added beside the real players.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saboteur.Logic
{
	class SaboteurAI
	{
		private Board board;
		private Dictionary<int, Player> players;
		private int? saboteurSuspect;
		/// <summary>
		/// The board's mark after the last board turn seen here.
		/// </summary>
		private int boardMark;
		public readonly RulesMode Mode;

		public SaboteurAI(Board board, IEnumerable<(int playerId, Role role)> playerIdRoles, RulesMode mode)
		{
			Mode = mode;
			this.board = board;
			players = new Dictionary<int, Player>();

			// Entry -1 gets rows 8 to 10, -2 rows 10 to 12 and -3 rows 12 to 14.
			for (int i = 0; i < 3; i++)
			{
				var rows = new List<int>();
				for (int row = Board.RowsCount - 5 + i * 2; row < Board.RowsCount - 2 + i * 2; row++)
					rows.Add(row);
				players.Add(-(i + 1), new Player(Role.Boss, Instrument.All, rows));
			}
			foreach (var (id, role) in playerIdRoles)
			{
				var rows = new List<int>();

				// Every real player starts with rows 8 to 10; a repeated id, or one of -1 to -3,
				// makes Add throw.
				for (int row = Board.RowsCount - 5; row < Board.RowsCount - 2; row++)
					rows.Add(row);
				players.Add(id, new Player(role, Instrument.All, rows));
			}
		}

		private SaboteurAI() { }

		public void RemovePossibleFinishRow(int row)
		{
			foreach (var player in players)
				player.Value.PossibleFinishRows.Remove(row);
		}

		/// <summary>
		/// The turns weighed for the user's cards: board cards, sabotages and repairs.
		/// </summary>
		public List<Turn> GetCandidateTurns(int userId, IEnumerable<CardValue> cards)
		{
			var result = new List<Turn>();
			foreach (var card in cards)
			{
				if (card.IsBoardCard) addBoardTurns(result, userId, card);
				else if (card.Instrument?.HasFlag(Instrument.Sabotage) == true) addSabotageTurns(result, userId, card);
				else if (card.Instrument != null) addRepairTurns(result, userId, card);
			}
			return result;
		}

		public void MakeTurn(Turn turn)
		{
			if (turn.Card.Instrument != null)
				makeInstrumentTurn(turn);
			else
				makeBoardTurn(turn);
		}

		private void makeInstrumentTurn(Turn turn)
		{
			// Mirrors Logic: a sabotage clears the card's flags from the target and a repair sets
			// them; an unknown target id throws KeyNotFoundException.
			if (turn.Card.Instrument.Value.HasFlag(Instrument.Sabotage))
				players[turn.TargetUserID].Instruments &= ~turn.Card.Instrument.Value;
			else
				players[turn.TargetUserID].Instruments |= turn.Card.Instrument.Value;
		}

		private void makeBoardTurn(Turn turn)
		{
			// Logic places the card before this runs, so the mark is compared with the last one seen.
			var markBefore = boardMark;
			boardMark = board.BoardStructureMark;

			// A card placed above row 9, or one not open on all four sides, rules its row out as a
			// finish row for every player.
			if (turn.Row < Board.RowsCount - 4 || !turn.Card.Path1.Value.HasFlag(BoardPath.AllDeadEnds))
				RemovePossibleFinishRow(turn.Row);

			updateSaboteurSuspect(turn, markBefore);

			if(board.BoardStructureMark != markBefore)
			{
				new DistanceCalculator(board).Process();
			}
		}

		private void updateSaboteurSuspect(Turn turn, int markBefore)
		{
			if (turn.Row < Board.RowsCount - 4)
				return;

			// Only turns at row 9 or below count. A step of exactly one since the last board turn
			// seen, such as 5 to 6, clears the player if they were the suspect; any other step
			// makes them the suspect.
			if (board.BoardStructureMark != markBefore + 1)
			{
				saboteurSuspect = turn.UserID;
			}
			else
			{
				if (turn.UserID == saboteurSuspect)
					saboteurSuspect = null;
			}
		}

		private void addBoardTurns(List<Turn> result, int userId, CardValue card)
		{
			var isRepairCard = card.PathItem == BoardPathItem.Gem || card.PathItem == BoardPathItem.GreenDoor;
			// Cells holding the same path pair in either orientation, kept when their card's
			// finish distance is negative, or when it carries the same item with Path1 turned a
			// half turn.
			var turns = board.GetPathCells(card.Path1.Value, card.Path2 ?? BoardPath.NoPath)
				.Where(p => board[p.column, p.row].FinishDistance < 0 ||
							(board[p.column, p.row].PathItem == card.PathItem
							&& board[p.column, p.row].Path1.Value == card.Path1.Value.Rotate()))
				.Select(p => new Turn(userId, card, p.column, p.row))
				.ToArray();
			// Any card with an item other than Gem or GreenDoor gets only the unrotated turns.
			if (card.PathItem != null && !isRepairCard)
			{
				result.AddRange(turns);
				return;
			}
			// These turns target user 0, so a non-saboteur gets every cell in rotated and
			// repairRotated, and a saboteur every cell in straight and repairStraight.
			var rotated = turns.Where(t => (t.TargetUserID < 0) == (players[t.UserID].Role == Role.Saboteur)).ToArray();
			var straight = turns.Where(t => (t.TargetUserID >= 0) == (players[t.UserID].Role == Role.Saboteur)).ToArray();
			var repairStraight = turns.Where(t => (t.TargetUserID < 0) != (players[t.UserID].Role == Role.Saboteur)).ToArray();
			var repairRotated = turns.Where(t => (t.TargetUserID >= 0) != (players[t.UserID].Role == Role.Saboteur)).ToArray();
			result.AddRange(rotated.Select(t => new Turn(userId, card, t.Column, t.Row, true)));
			result.AddRange(straight.Select(t => new Turn(userId, card, t.Column, t.Row)));
			if (isRepairCard)
			{
				result.AddRange(repairStraight);
				result.AddRange(repairRotated.Select(t => new Turn(userId, card, t.Column, t.Row, true)));
			}
			else if (Mode == RulesMode.Deluxe)
			{
				var turnsAtBlockedPlayers = turns.Where(t => t.TargetUserID > 0 && players.Where(p => p.Value.Instruments != Instrument.All && p.Key != userId && p.Key != players[userId].Role.ToInt()).Select(p => p.Key).Contains(t.TargetUserID)).ToArray();
				result.AddRange(turnsAtBlockedPlayers.Where(t => (t.TargetUserID >= 0) == (players[t.UserID].Role == Role.Saboteur))
					.Select(t => new Turn(userId, card, t.Column, t.Row)));
				result.AddRange(turnsAtBlockedPlayers.Where(t => (t.TargetUserID >= 0) != (players[t.UserID].Role == Role.Saboteur))
					.Select(t => new Turn(userId, card, t.Column, t.Row, true)));
			}
		}

		private void addRepairTurns(List<Turn> result, int userId, CardValue card)
		{
			// Targets lack some instrument, differ from the user and differ from the int of the
			// user's role, such as 1 for a saboteur.
			var targetBusy = players.Where(p => p.Value.Instruments != Instrument.All && p.Key != userId && p.Key != players[userId].Role.ToInt()).Select(p => p.Key);
			// A partial repair targets only the negative ids; a full repair targets real players
			// for a saboteur and the negative ids for anyone else.
			if (card.Instrument.Value != Instrument.All)
				targetBusy = targetBusy.Where(id => id < 0);
			else
				targetBusy = targetBusy.Where(id => (id >= 0) == (players[userId].Role == Role.Saboteur));

			result.AddRange(targetBusy.Select(p => new Turn(userId, card, p)));
		}

		private void addSabotageTurns(List<Turn> result, int userId, CardValue card)
		{
			// Targets whose instruments differ from the card's whole value, excluding the user and
			// the role's int.
			var targetBusy = players.Where(p => p.Value.Instruments != card.Instrument && p.Key != userId && p.Key != players[userId].Role.ToInt()).Select(p => p.Key);
			// Single tools and three-tool sabotages go to the negative ids. A two-tool card goes
			// to the negative ids for a saboteur and to real players for anyone else; other
			// values, such as Sabotage alone, keep every target.
			switch (card.Instrument)
			{
				case Instrument.Lamp:
				case Instrument.Pike:
				case Instrument.Truck:
					targetBusy = targetBusy.Where(id => id < 0);
					break;
				case Instrument.Lamp | Instrument.Pike:
				case Instrument.Lamp | Instrument.Truck:
				case Instrument.Pike | Instrument.Truck:
					targetBusy = targetBusy.Where(id => (id >= 0) != (players[userId].Role == Role.Saboteur));
					break;
				case Instrument.Lamp | Instrument.Pike | Instrument.Sabotage:
				case Instrument.Lamp | Instrument.Truck | Instrument.Sabotage:
				case Instrument.Pike | Instrument.Truck | Instrument.Sabotage:
					targetBusy = targetBusy.Where(id => id < 0);
					break;
			}

			result.AddRange(targetBusy.Select(p => new Turn(userId, card, p)));
		}

		private class Player
		{
			private Role role;
			public Instrument Instruments;
			/// <summary>
			/// Each player owns its own list, so RemovePossibleFinishRow removes the row from each
			/// one.
			/// </summary>
			public List<int> PossibleFinishRows;

			public Role Role
			{
				get => role;
				private set => role = value;
			}

			public Player(Role role, Instrument instruments, List<int> rows)
			{
				this.role = role;
				this.Instruments = instruments;
				this.PossibleFinishRows = rows;
			}
		}
	}
}
