using System.Collections.Generic;

namespace BoardGames
{
	public class Hand<T>
	{
		/// <summary>
		/// Get-only, so the list is changed in place, never replaced.
		/// </summary>
		public List<T> Cards { get; } = new List<T>();
	}
}
