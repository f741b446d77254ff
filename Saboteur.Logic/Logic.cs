/*
 * Holds the game state and applies each turn after the base logic. A board card is written into
 * its cell as a new card carrying only its merged path, rotated if asked. The finish reach and the
 * distance grid are then recomputed in that order, and the AI is told. Instrument cards break or
 * repair the target's tools, Rockfall empties a path cell and Map only flags a custom action.
 */
using System.Collections.Generic;
using System.Linq;
using BoardGames;

namespace Saboteur.Logic
{
	public class Logic : LogicImpl<Deck>
	{
		/// <summary>
		/// The game made last; Turn.BoardCard reads its board.
		/// </summary>
		public static Logic Instance { get; private set; }

		public Board Board { get; } = new Board();

		public List<Player> Players { get; } = new List<Player>();

		SaboteurAI ai;

		/// <summary>
		/// Made on first use, once the host has added the players.
		/// </summary>
		SaboteurAI AI => ai ??= new SaboteurAI(Board, Players.Select(p => (p.UserID, p.Role)), Deck.Mode);

		public Logic()
		{
			Instance = this;
		}

		/// <summary>
		/// The computer player's candidate turns for the user's cards.
		/// </summary>
		public List<Turn> GetCandidateTurns(int userId, IEnumerable<CardValue> cards) => AI.GetCandidateTurns(userId, cards);

		public void SetCell(int column, int row, CardValue card) => Board.SetCell(column, row, card);

		/// <summary>
		/// Only the path is kept; the card's item and second path are not stored on the board.
		/// </summary>
		public void SetCell(int column, int row, BoardPath path) => Board.SetCell(column, row, new CardValue(path, null));

		public override void MakeTurn(ITurn _turn)
		{
			base.MakeTurn(_turn);

			var turn = (Turn)_turn;

			if (turn.Card.IsBoardCard)
			{
				var markBefore = Board.BoardStructureMark;

				SetCell(turn.Column, turn.Row, turn.Rotate ? turn.Card.MergedPath.Rotate() : turn.Card.MergedPath);

				if (Board.BoardStructureMark != markBefore)
				{
					// DistanceCalculator starts from the cell given finish distance 0 here, so
					// this has to run first.
					updateFinishColumnDistance();

					new DistanceCalculator(Board).Process();
				}
				AI.MakeTurn(turn);
			}
			else if(turn.Card.Instrument != null)
			{
				// A sabotage clears every flag of the card from the target and a repair sets them;
				// First throws if no player has the target id.
				if ((turn.Card.Instrument & Instrument.Sabotage) != 0) Players.First(p => p.UserID == turn.TargetUserID).Instrument &= ~turn.Card.Instrument.Value;
				else Players.First(p => p.UserID == turn.TargetUserID).Instrument |= turn.Card.Instrument.Value;
				AI.MakeTurn(turn);
				IsCustomMoveAction = true;
			}
			else if (turn.Card.Action != null)
			{
				if (turn.Card.Action == BoardAction.Rockfall)
				{
					var boardCard = Board[turn.Column, turn.Row];
					// The cell is emptied only when it holds a path card, so never the entrance.
					if (boardCard?.IsBoardCard == true)
						SetCell(turn.Column, turn.Row, new CardValue());
					// The turn counts as a custom action when there was no path card to remove.
					IsCustomMoveAction = boardCard?.IsBoardCard != true;
				}
				else if (turn.Card.Action == BoardAction.Map)
				{
					IsCustomMoveAction = true;
				}
			}
		}

		private void updateFinishColumnDistance()
		{
			// Rows 9, 11 and 13; the indexer gives null for row 13, which lies past the last row,
			// so no card is found there.
			var finishRows = new[]
				{
					Board.RowsCount - 4,
					Board.RowsCount - 2,
					Board.RowsCount
				};
			Board.ResetFinish();
			foreach (var column in Board.FinishColumns)
			{
				for (var i = 0; i < finishRows.Length; i++)
				{
					var card = Board[column, finishRows[i]];
					// A finish needs all four sides in its merged path; the break below ends the
					// column, so only the first such row in each column is handled.
					if (card == null || card.Id == 0 || !card.MergedPath.HasFlag(BoardPath.AllDeadEnds))
						continue;
					Board.SetFinishDistance(column, finishRows[i], 0);
					// Rows give base values 0, 2 and 4, and each step below overwrites this, so
					// the last joined neighbour decides. A row-11 finish with two joined cards to
					// its left and none to its right ends at -2 + 2 = 0.
					card.FinishDistance = i * 2;

					if (card.Path1.Has(BoardPath.Left) || card.Path1.Has(BoardPath.Right))
					{
						for (int k = 1; column - k >= 0; k++)
						{
							var c = Board[column - k, finishRows[i]];
							// The walk stops at the first empty or Id 0 cell, or at a card not
							// opening back toward the finish.
							if (c == null || c.Id == 0 || (c.MergedPath & BoardPath.Right) != BoardPath.Right)
								break;
							Board.SetFinishDistance(column - k, finishRows[i], k);
							card.FinishDistance = -k + (i * 2);
						}
						for (int k = 1; column + k <= Board.ColumnsCount; k++)
						{
							var c = Board[column + k, finishRows[i]];
							if (c == null || c.Id == 0 || (c.MergedPath & BoardPath.Left) != BoardPath.Left)
								break;
							Board.SetFinishDistance(column + k, finishRows[i], k);
							card.FinishDistance = k + (i * 2);
						}
					}
					else if (card.Path1.Has(BoardPath.Top) || card.Path1.Has(BoardPath.Bottom))
					{
						for (int k = 1; finishRows[i] - k >= 0; k++)
						{
							var c = Board[column, finishRows[i] - k];
							if (c == null || c.Id == 0 || (c.MergedPath & BoardPath.Bottom) != BoardPath.Bottom)
								break;
							Board.SetFinishDistance(column, finishRows[i] - k, k);
							card.FinishDistance = -k + (i * 2);
						}
						for (int k = 1; finishRows[i] + k <= Board.RowsCount; k++)
						{
							var c = Board[column, finishRows[i] + k];
							if (c == null || c.Id == 0 || (c.MergedPath & BoardPath.Top) != BoardPath.Top)
								break;
							Board.SetFinishDistance(column, finishRows[i] + k, k);
							card.FinishDistance = k + (i * 2);
						}
					}
					break;
				}
			}
		}
	}
}
