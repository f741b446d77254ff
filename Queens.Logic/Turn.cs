/*
 * Describes one play: the cards played, a target index and a hand id. Json.NET serializes only the
 * three private fields, since every public property is marked JsonIgnore. Parse fills Cards from
 * split text. The read-only flags classify the play from its cards, looking up suits in
 * Deck.CardSuits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BoardGames;
using Newtonsoft.Json;

namespace Queens.Logic
{
    public class Turn : ITurn {
        [JsonIgnore]
        public List<CardValue> Cards {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cards; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { cards = value; }
        }

        [JsonIgnore]
        public int Index {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return index; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { index = value; }
        }

        [JsonIgnore]
        public int HandID {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return handId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { handId = value; }
        }

        [JsonProperty] private List<CardValue> cards;
        [JsonProperty] private int index;
        [JsonProperty] private int handId;

        [JsonIgnore]
        public CardValue Card {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Cards.First(); }
        }

        [JsonIgnore]
        public bool IsSingleCard {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Cards.Count == 1; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Turn() : base() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Turn(int userId, CardValue card) : base(userId) {
            Cards = new List<CardValue> { card };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Turn(int userId, IEnumerable<CardValue> cards) : base(userId) {
            this.Cards = cards.ToList();
        }

        /// <summary>
        /// The other constructors leave Index and HandID at 0, while here HandID defaults to -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Turn(int userId, CardValue card, int index, int handId = -1) : base(userId) {
            this.Cards = new List<CardValue> { card };
            Index = index;
            HandID = handId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Parse(string[] parts) {
            base.Parse(parts);
            // Fields from the third onward are card codes, and blank ones are skipped. Example:
            // trailing parts "12", "", "15" give [Jester, Chess]. Non-numeric text makes int.Parse
            // throw FormatException, and the cast does not check the range.
            Cards = parts.Skip(2).Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => (CardValue)int.Parse(s)).ToList();
        }

        public bool IsAttack {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // IsSingleCard is tested first, so Card is never read from an empty list.
                return IsSingleCard && (Card == CardValue.Jester || Card == CardValue.Wand);
            }
        }

        public bool IsRoseQueen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return Cards.Contains(CardValue.Rose);
            }
        }

        public bool IsPartial {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Example: [Dragon, RedKnight] is true, while [Dragon, Dragon] is false because
                // neither card has Knight suit.
                return
                    Cards.Count == 2 &&
                    Cards.Contains(CardValue.Dragon) &&
                    Cards.Exists(c => Deck.CardSuits.ContainsKey(c) && Deck.CardSuits[c] == CardSuit.Knight);
            }
        }

        public bool IsTakeAChance {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // An empty play is false. Example: [BlueKnight] is true and [BlueKnight,
                // SleepingPotion] is false, while [Dragon, RedKnight] counts as both partial and
                // take-a-chance.
                return Cards.All(c => c != CardValue.SleepingPotion) && Cards.Any(c => Deck.CardSuits.ContainsKey(c) && Deck.CardSuits[c] == CardSuit.Knight);
            }
        }
    }
}
