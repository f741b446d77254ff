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

		public Board()
		{
			// Column 6 of the top row is the middle of the 13 columns; an empty card marks the
			// entrance.
			cells[6, 0] = new CardValue();
		}

		public void SetCell(int column, int row, CardValue card)
		{
			cells[column, row] = card;
		}
	}
}
