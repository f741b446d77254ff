namespace Saboteur.Logic
{
	/// <summary>
	/// A player at the table, as the host fills it in.
	/// </summary>
	public class Player
	{
		public int UserID { get; set; }

		public Role Role { get; set; }

		/// <summary>
		/// All instruments work at the start.
		/// </summary>
		public Instrument Instrument { get; set; } = Instrument.All;
	}
}
