using System;
using System.Collections.Generic;

namespace Saboteur.Logic
{
	public class Board
	{
		public const int ColumnsCount = 13;
		public const int RowsCount = 13;

		/// <summary>
		/// Indexed as [column, row], so every caller must pass the column first.
		/// </summary>
		CardValue[,] cells = new CardValue[ColumnsCount, RowsCount];
		int?[,] finishDistances = new int?[ColumnsCount, RowsCount];
		// One cell more past each edge, as DistanceCalculator fills them.
		byte[,] distances = new byte[ColumnsCount + 2, RowsCount + 2];

		/// <summary>
		/// The columns the finish cards lie in, two apart around the entrance's column.
		/// </summary>
		public IReadOnlyList<int> FinishColumns { get; } = new[] { 4, 6, 8 };

		/// <summary>
		/// Raised by every change of a cell.
		/// </summary>
		public int BoardStructureMark { get; private set; }

		public Board()
		{
			// Column 6 of the top row is the middle of the 13 columns; the shared Enter card marks
			// the entrance.
			cells[6, 0] = CardValue.Enter;
		}

		/// <summary>
		/// Null off the board, where no card lies.
		/// </summary>
		public CardValue this[int column, int row] =>
			column >= 0 && column < ColumnsCount && row >= 0 && row < RowsCount ? cells[column, row] : null;

		public void SetCell(int column, int row, CardValue card)
		{
			cells[column, row] = card;
			BoardStructureMark++;
		}

		public void ResetFinish() => Array.Clear(finishDistances);

		public void SetFinishDistance(int column, int row, int distance) => finishDistances[column, row] = distance;

		/// <summary>
		/// The steps to the finish along its row or column; null where no finish was reached.
		/// </summary>
		public int? GetFinishDistance(int column, int row) => finishDistances[column, row];

		public void SetDistance(int column, int row, byte distance) => distances[column, row] = distance;

		/// <summary>
		/// The steps along the paths to the finish; 254 where it can't be reached.
		/// </summary>
		public byte GetDistance(int column, int row) => distances[column, row];

		/// <summary>
		/// The cells holding a path card with this pair of paths, as placed or rotated.
		/// </summary>
		public IEnumerable<(int column, int row)> GetPathCells(BoardPath path1, BoardPath path2)
		{
			for (var column = 0; column < ColumnsCount; column++)
				for (var row = 0; row < RowsCount; row++)
				{
					var card = cells[column, row];
					var path2Here = card?.Path2 ?? BoardPath.NoPath;
					if ((card?.Path1 == path1 && path2Here == path2) || (card?.Path1 == path1.Rotate() && path2Here == path2.Rotate()))
						yield return (column, row);
				}
		}
	}
}
