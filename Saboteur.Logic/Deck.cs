/*
 * Builds a shuffled deck for a player count and rules mode. Path, shortcut, action and instrument
 * cards go to the base deck, while addCard routes role cards into a side list and finish cards are
 * gathered apart. After the main shuffle, two finish and two role cards are appended, then a third
 * of each is taken from the shuffled side lists. Mode must be set before Initialize, which reads
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using BoardGames;

namespace Saboteur.Logic
{
	public class Deck : Deck<CardValue>
	{
		public RulesMode Mode;
#pragma warning disable IDE0044 // Add readonly modifier
		List<CardValue> finishCards = new List<CardValue>();
		List<CardValue> roleCards = new List<CardValue>();
#pragma warning restore IDE0044 // Add readonly modifier

		public override void Initialize(int playersCount)
		{
			// Clears the side lists too, so calling Initialize again starts from nothing.
			clear();

			// Passages.
			addCards(BoardPath.NoPath, BoardPathItem.GreenDoor);
			addCards(BoardPath.NoPath, BoardPathItem.Gem);

			addCards(BoardPath.Left | BoardPath.Top, null, 3);
			addCards(BoardPath.Left | BoardPath.Right, null, 2);
			addCards(BoardPath.Left | BoardPath.Top | BoardPath.Right, null, 6);
			addCards(BoardPath.Left | BoardPath.Top | BoardPath.Right | BoardPath.Bottom, null, 5);
			addCards(BoardPath.Left | BoardPath.Top | BoardPath.Bottom, null, 3);
			addCards(BoardPath.Left | BoardPath.Right | BoardPath.Bottom, null, 2);

			// Shortcuts.
			addCards(BoardPath.Left | BoardPath.Right, BoardPathItem.Stairway);
			addCards(BoardPath.Top | BoardPath.Bottom, BoardPathItem.Stairway);
			// This shortcut merges to all four sides through its second path.
			addCards(BoardPath.Left | BoardPath.Top | BoardPath.Bottom, BoardPathItem.Stairway, BoardPath.Right);

			// Wakes up map.
			addCards(BoardAction.Map);

			// Rocks.
			addCards(BoardAction.Rockfall, 4);

			// Finishes.
			foreach (var path in Enums.All<BoardPath>().Where(p => p.Count() == 3))
			{
				// Three-flag paths, with Center counted among the flags, give ten paths and so
				// twenty finish cards. The first pair is Gold and Rocks on Left|Top|Right.
				finishCards.Add(new CardValue(path, BoardPathItem.Gold));
				finishCards.Add(new CardValue(path, BoardPathItem.Rocks));
			}

			// Sabotages.
			addCards(Instrument.Lamp, 3);
			addCards(Instrument.Pike, 3);
			addCards(Instrument.Truck, 3);
			addCards(Instrument.Sabotage, 4);

			addCards(Instrument.Pike | Instrument.Lamp);
			addCards(Instrument.Lamp | Instrument.Truck);
			addCards(Instrument.Pike | Instrument.Truck);

			addCards(Instrument.Pike | Instrument.Lamp | Instrument.Sabotage);
			addCards(Instrument.Lamp | Instrument.Truck | Instrument.Sabotage);
			addCards(Instrument.Pike | Instrument.Truck | Instrument.Sabotage);
			// Instrument.All lacks the Sabotage flag, so SaboteurAI treats this card as a repair.
			addCards(Instrument.All);

			// Roles.
			switch (playersCount)
			{
				case 2: addCards(Role.Digger); addCards(Role.Saboteur); break;
				case 3: addCards(Role.Digger, 2); addCards(Role.Saboteur); break;
				case 4: addCards(Role.Digger, 3); addCards(Role.Saboteur); break;
				case 5: addCards(Role.Digger, 4); addCards(Role.Saboteur); break;
				// Six to eight players get two saboteurs and two to five get one; outside two to
				// eight no base role is added.
				case 6: addCards(Role.Digger, 4); addCards(Role.Saboteur, 2); break;
				case 7: addCards(Role.Digger, 5); addCards(Role.Saboteur, 2); break;
				case 8: addCards(Role.Digger, 6); addCards(Role.Saboteur, 2); break;
			}
			if (Mode == RulesMode.Deluxe)
			{
				addCards(Role.BlueDigger);
				addCards(Role.GreenDigger);
				addCards(Role.Trader);
				addCards(Role.Geologist);
				switch (playersCount)
				{
					case 6: addCards(Role.Boss); break;
					case 7: addCards(Role.Boss, 2); break;
					case 8: addCards(Role.Boss, 3); break;
				}
			}

			// Finish and role cards are added only after this shuffle, so it does not mix them in.
			Cards = Cards.Shuffle();

			for (var i = 0; i < 2; i++) addCard(finishCards[i]);
			// base.addCard skips the routing, which would otherwise append each role card back
			// into roleCards.
			for (var i = 0; i < 2; i++) base.addCard(roleCards[i]);

			// After shuffling, index 2 is a random pick among the cards that remain; a standard
			// table of two has no third role card.
			finishCards = finishCards.Shuffle();
			roleCards = roleCards.Shuffle();

			addCard(finishCards[2]);
			// With two players in Standard mode only two role cards exist.
			if (roleCards.Count > 2) base.addCard(roleCards[2]);
		}
		void addCards(BoardPath path, BoardPathItem? item, int count = 1)
		{
			for (var i = 0; i < count; i++) addCard(new CardValue(path, item));
		}
		void addCards(BoardPath path, BoardPathItem? item, BoardPath path2, int count = 1)
		{
			for (var i = 0; i < count; i++) addCard(new CardValue(path, item, path2));
		}
		void addCards(Instrument instrument, int count = 1)
		{
			for (var i = 0; i < count; i++) addCard(new CardValue(instrument));
		}
		void addCards(BoardAction action, int count = 1)
		{
			for (var i = 0; i < count; i++) addCard(new CardValue(action));
		}
		void addCards(Role role, int count = 1)
		{
			for (var i = 0; i < count; i++) addCard(new CardValue(role));
		}
		protected override void addCard(CardValue card)
		{
			// Only a NoPath Gold card goes to finishCards and any role card to roleCards;
			// everything else reaches the base deck.
			if (card.Path1 == BoardPath.NoPath && card.PathItem == BoardPathItem.Gold) finishCards.Add(card);
			else if (card.Role != null) roleCards.Add(card);
			else base.addCard(card);
		}

		protected override void clear()
		{
			finishCards.Clear();
			roleCards.Clear();
			base.clear();
		}
	}
}
