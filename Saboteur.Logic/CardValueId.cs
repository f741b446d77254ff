using Newtonsoft.Json;

namespace Saboteur.Logic
{
	public partial class CardValue
	{
		static int lastId;

		/// <summary>
		/// Zero for an empty card made by the parameterless constructor; every other card gets
		/// its own number in the order it was made.
		/// </summary>
		[JsonProperty] public int Id { get; private set; }

		/// <summary>
		/// Set on a finish card when the finish distances are rebuilt.
		/// </summary>
		public int FinishDistance { get; set; }

		public int CompareTo(object obj) => Id.CompareTo(((CardValue)obj).Id);
	}
}
