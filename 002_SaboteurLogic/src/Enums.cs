using System;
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
}
