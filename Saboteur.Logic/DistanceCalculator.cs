/*
 * Breadth-first search through connected path cards, writing each cell's step count into the
 * board's padded distance grid. It starts at the first cell with finish distance 0, scanning the
 * finish columns one by one, each top to bottom. A neighbour counts only when its merged path
 * opens back toward the current cell. Logic.updateFinishColumnDistance must run first so the start
 * can be found.
 */
using System.Collections.Generic;
using System.Linq;

namespace Saboteur.Logic
{
	class DistanceCalculator
	{
		private Board board;

		private int[,] distance;
		private List<(int, int)> processedCells;
		private int startColumn;
		private int startRow;

		public DistanceCalculator(Board board)
		{
			this.board = board;
		}

		public void Process()
		{
			distance = new int[Board.ColumnsCount + 2, Board.RowsCount + 2];
			for (int col = 0; col < Board.ColumnsCount + 2; col++)
				for (int row = 0; row < Board.RowsCount + 2; row++)
					distance[col, row] = 99;
			processedCells = new List<(int, int)>();

			// With no finish reached yet the search starts off the board at (0, 0) and every
			// distance stays unreachable.
			(startColumn, startRow) = board.FinishColumns.SelectMany(c => Enumerable.Range(0, Board.RowsCount), (c, r) => (c, r)).FirstOrDefault(p => board.GetFinishDistance(p.c, p.r) == 0);

			// The start must have all four sides open, or it is marked 99 like any unreachable
			// cell.
			setDistance(startColumn, startRow, 0, BoardPath.AllDeadEnds);

			var queue = new List<(int column, int row)>(new[] { (startColumn, startRow) });

			while (queue.Count > 0)
			{
				var (col, row) = queue[0];
				queue.RemoveAt(0);
				if (board[col, row] == null)
					continue;
				var path = board[col, row].MergedPath;
				// A neighbour of a cell at distance 3 gets 4.
				var d = distance[col, row] + 1;
				if (col > 1 && (path & BoardPath.Left) != 0)
					setDistance(col - 1, row, d, BoardPath.Right);
				if (row > 0 && (path & BoardPath.Top) != 0)
					setDistance(col, row - 1, d, BoardPath.Bottom);
				if (col <= Board.ColumnsCount - 1 && (path & BoardPath.Right) != 0)
					setDistance(col + 1, row, d, BoardPath.Left);
				if (row <= Board.RowsCount - 1 && (path & BoardPath.Bottom) != 0)
					setDistance(col, row + 1, d, BoardPath.Top);

				// Newly reached cells join the queue's tail, so cells are handled in order of
				// distance and the first value set is the shortest.
				while (processedCells.Count > 0)
				{
					var (c, r) = processedCells[0];
					processedCells.RemoveAt(0);
					queue.Add((c, r));
				}
			}

			// Anything at 50 or more, including the 99 marker, is stored as 254.
			for (int col = 0; col < Board.ColumnsCount + 2; col++)
				for (int row = 0; row < Board.RowsCount + 2; row++)
					board.SetDistance(col, row, (byte)(distance[col, row] >= 50 ? 254 : distance[col, row]));
		}

		private void setDistance(int column, int row, int currentDistance, BoardPath requiredPath)
		{
			// Off-grid neighbours, empty cells and cards not open toward the caller get 99 and are
			// not queued.
			if (column <= 0 || row < 0 || column > Board.ColumnsCount || row > Board.RowsCount || board[column, row] == null || (board[column, row].MergedPath & requiredPath) != requiredPath)
			{
				distance[column, row] = 99;
				return;
			}

			if (currentDistance >= distance[column, row])
				return;

			distance[column, row] = currentDistance;
			if ((board[column, row].MergedPath & BoardPath.AllDeadEnds) != BoardPath.AllDeadEnds)
				processedCells.Add((column, row));
		}
	}
}
