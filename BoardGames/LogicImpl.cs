namespace BoardGames
{
	public class LogicImpl<TDeck>
	{
		public TDeck Deck { get; set; }

		/// <summary>
		/// Set by a game's turn that is not an ordinary move; every turn starts with it false.
		/// </summary>
		public bool IsCustomMoveAction { get; protected set; }

		public virtual void MakeTurn(ITurn turn)
		{
			IsCustomMoveAction = false;
		}
	}
}
