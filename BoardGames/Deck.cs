using System;
using System.Collections.Generic;
using System.Linq;

namespace BoardGames
{
	/// <summary>
	/// The draw pile and the hands dealt from it.
	/// </summary>
	public abstract class Deck<T>
	{
		protected List<T> cards = new List<T>();
		protected List<Hand<T>> hands = new List<Hand<T>>();

		public List<T> Cards { get => cards; set => cards = value; }

		public abstract void Initialize(int playersCount);

		public void AddCard(T card) => addCard(card);

		/// <summary>
		/// Moves up to count cards from the top of the pile into the hand and keeps the hand as
		/// one of the game's hands.
		/// </summary>
		public void Deal(Hand<T> hand, int count)
		{
			var dealt = cards.Take(count).ToList();
			cards.RemoveRange(0, dealt.Count);
			hand.Cards.AddRange(dealt);
			if (!hands.Contains(hand)) hands.Add(hand);
		}

		protected virtual void addCard(T card)
		{
			cards.Add(card);
		}

		protected virtual void clear()
		{
			cards.Clear();
			hands.Clear();
		}

		protected Random getRandom() => new Random();
	}
}
