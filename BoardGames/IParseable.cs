namespace BoardGames
{
	/// <summary>
	/// Marks a game's card value type.
	/// </summary>
	public interface IParseable
	{
	}
}
