namespace BoardGames
{
	/// <summary>
	/// What the host calls: it creates the game's Logic with its Deck and hands it the turns.
	/// </summary>
	public class GameRulesImpl<TDeck, TTurn, TLogic>
		where TDeck : new()
		where TTurn : ITurn
		where TLogic : LogicImpl<TDeck>, new()
	{
		public TLogic Logic { get; } = new TLogic { Deck = new TDeck() };

		public void MakeTurn(TTurn turn) => Logic.MakeTurn(turn);
	}
}
