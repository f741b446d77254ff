using BoardGames;

namespace Saboteur.Logic
{
	/// <summary>
	/// All behaviour comes from the generic base with this game's Deck, Turn and Logic.
	/// </summary>
	public class Rules : GameRulesImpl<Deck, Turn, Logic>
	{
	}
}
