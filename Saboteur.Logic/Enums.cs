using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using BoardGames;

namespace Saboteur.Logic
{
	public enum RulesMode
	{
		Standard,
		Deluxe,
	}

	[Flags]
	public enum BoardPath
	{
		NoPath = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
		Center = 16,

		/// <summary>
		/// All four side flags without Center; HasFlag with this value means every side is open.
		/// </summary>
		AllDeadEnds = Left | Top | Right | Bottom,
		AllPaths = Left | Top | Right | Bottom | Center,
	}

	public enum BoardPathItem
	{
		Stairway = 0,
		Gem,
		GreenDoor,
		BlueDoor,
		Gold,
		Rocks,
	}

	[Flags]
	public enum Instrument
	{
		Lamp = 1,
		Pike = 2,
		Truck = 4,
		Sabotage = 8,

		/// <summary>
		/// Excludes Sabotage, so a card equal to All is treated as a repair and not a sabotage.
		/// </summary>
		All = Lamp | Pike | Truck,
	}

	public enum Role
	{
		Digger,
		Saboteur,
		BlueDigger,
		GreenDigger,
		Boss,
		Trader,
		Geologist,
	}

	public enum CardSuit
	{
		Path,
		DeadEnd,
		Sabotage,
		Repair,
		Special,
		Finish,
		Role,
	}

	public enum BoardAction
	{
		Rockfall,
		Map,
	}

	public static class Enums
	{
		/// <summary>
		/// Every combination of a flags enum's values, NoPath to AllPaths for BoardPath.
		/// </summary>
		public static IEnumerable<T> All<T>() where T : struct, Enum
		{
			var all = Enum.GetValues(typeof(T)).Cast<int>().Aggregate((a, b) => a | b);
			return Enumerable.Range(0, all + 1).Where(v => (v & all) == v).Select(v => (T)Enum.ToObject(typeof(T), v));
		}

		/// <summary>
		/// How many of the flags are set.
		/// </summary>
		public static int Count(this BoardPath path) => BitOperations.PopCount((uint)path);

		public static bool Has(this BoardPath? path, BoardPath flag) => path?.HasFlag(flag) == true;

		/// <summary>
		/// A half turn: Left and Right swap, Top and Bottom swap, Center stays.
		/// </summary>
		public static BoardPath Rotate(this BoardPath path) =>
			(path & BoardPath.Center) | (BoardPath)((((int)path & 3) << 2) | (((int)path & 12) >> 2));

		public static int ToInt(this Role role) => (int)role;
	}
}
