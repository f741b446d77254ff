namespace BoardGames
{
	/// <summary>
	/// A player's turn. Each game's Turn extends it with the cards and targets it carries.
	/// </summary>
	public class ITurn
	{
		public int UserID { get; set; }

		public ITurn() { }

		public ITurn(int userId)
		{
			UserID = userId;
		}

		/// <summary>
		/// parts[0] is the message's leading word, which no turn keeps; parts[1] is the user id.
		/// </summary>
		public virtual void Parse(string[] parts)
		{
			UserID = int.Parse(parts[1]);
		}
	}
}
