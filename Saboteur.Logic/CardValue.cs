/*
 * One card of any kind: path cards set Path1, an optional Path2 and an item, while instrument,
 * role and action cards set only that field. Each typed constructor takes the next id; the
 * parameterless one, used for Enter and for emptied cells, takes none.
 */
using System;
using BoardGames;
using Newtonsoft.Json;

namespace Saboteur.Logic
{
	/// <summary>
	/// Represents one card's value type
	/// </summary>
	public partial class CardValue : IComparable, IParseable
	{
		[JsonProperty] public BoardPath? Path1 { get; private set; }
		[JsonProperty] public BoardPath? Path2 { get; private set; }

		[JsonProperty] public BoardPathItem? PathItem { get; private set; }

		[JsonProperty] public Instrument? Instrument { get; private set; }
		[JsonProperty] public Role? Role { get; private set; }
		[JsonProperty] public BoardAction? Action { get; private set; }

		public static readonly CardValue Enter = new CardValue();

		public CardValue(BoardPath path, BoardPathItem? item, BoardPath? path2 = null)
		{
			Path1 = path;
			Path2 = path2;
			PathItem = item;
			Id = ++lastId;
		}

		public CardValue(Instrument instruments)
		{
			Instrument = instruments;
			Id = ++lastId;
		}

		public CardValue(Role role)
		{
			Role = role;
			Id = ++lastId;
		}

		public CardValue(BoardAction action)
		{
			Action = action;
			Id = ++lastId;
		}

		public CardValue() { }

		/// <summary>
		/// Union of both paths; a Left|Top|Bottom card with Path2 Right merges to AllDeadEnds.
		/// </summary>
		public BoardPath MergedPath => (Path1 ?? BoardPath.NoPath) | (Path2 ?? BoardPath.NoPath);

		/// <summary>
		/// Enter and emptied cells have no Path1, so they are not board cards.
		/// </summary>
		public bool IsBoardCard => Path1 != null;

		public bool IsEnter => this == Enter;
	}
}
