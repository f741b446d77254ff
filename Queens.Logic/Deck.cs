/*
 * Builds the play pile and a separate pool of queen cards for one game. Initialize clears both and
 * requests the fourteen non-queen cards through AddCard. It then refills the pool with the twenty
 * queens and swaps pile cards at random. Last, it appends three queens taken from the pool, so
 * those three sit at the end of the pile unshuffled. The static tables give each card's number and
 * suit, and Turn reads the suit table to classify plays. ReturnQueen puts a queen back into the
 * pool, and QueensCount counts pool queens that no hand holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BoardGames;

namespace Queens.Logic
{
    public class Deck : Deck<CardValue> {
        /// <summary>
        /// V1 to V10 map to 1 to 10 and the four special cards to 11 to 14. Queens, knights, Null
        /// and Empty have no entry, so indexing with them throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<CardValue, int> CardValues = new Dictionary<CardValue, int> {
            { CardValue.V1, 1 },
            { CardValue.V2, 2 },
            { CardValue.V3, 3 },
            { CardValue.V4, 4 },
            { CardValue.V5, 5 },
            { CardValue.V6, 6 },
            { CardValue.V7, 7 },
            { CardValue.V8, 8 },
            { CardValue.V9, 9 },
            { CardValue.V10, 10 },
            { CardValue.Dragon, 11 },
            { CardValue.Jester, 12 },
            { CardValue.SleepingPotion, 13 },
            { CardValue.Wand, 14 },
        };

        /// <summary>
        /// Covers every value except Null and Empty, and no entry uses King. Callers test
        /// ContainsKey before indexing, so Null and Empty simply count as non-queens.
        /// </summary>
        public static Dictionary<CardValue, CardSuit> CardSuits = new Dictionary<CardValue, CardSuit>
        {
            {
                CardValue.V1, CardSuit.Number},
            {
                CardValue.V2, CardSuit.Number},
            {
                CardValue.V3, CardSuit.Number},
            {
                CardValue.V4, CardSuit.Number},
            {
                CardValue.V5, CardSuit.Number},
            {
                CardValue.V6, CardSuit.Number},
            {
                CardValue.V7, CardSuit.Number},
            {
                CardValue.V8, CardSuit.Number},
            {
                CardValue.V9, CardSuit.Number},
            {
                CardValue.V10, CardSuit.Number},
            { CardValue.Dragon, CardSuit.Dragon },
            { CardValue.Jester, CardSuit.Jester },
            { CardValue.SleepingPotion, CardSuit.SleepingPotion },
            { CardValue.Wand, CardSuit.Wand },
            { CardValue.Chess, CardSuit.Queen },
            { CardValue.ChewingGum, CardSuit.Queen },
            { CardValue.Cookies, CardSuit.Queen },
            { CardValue.Fire, CardSuit.Queen },
            { CardValue.Hat, CardSuit.Queen },
            { CardValue.Puzzle, CardSuit.Queen },
            { CardValue.TieDye, CardSuit.Queen },
            { CardValue.Turtle, CardSuit.Queen },
            {
                CardValue.BlackKnight, CardSuit.Knight},
            {
                CardValue.BlueKnight, CardSuit.Knight},
            {
                CardValue.GreenKnight, CardSuit.Knight},
            {
                CardValue.RedKnight, CardSuit.Knight},
            { CardValue.Cake, CardSuit.Queen },
            { CardValue.Cat, CardSuit.Queen },
            { CardValue.Dog, CardSuit.Queen },
            { CardValue.Heart, CardSuit.Queen },
            { CardValue.LadyBug, CardSuit.Queen },
            { CardValue.Moon, CardSuit.Queen },
            { CardValue.Pancake, CardSuit.Queen },
            { CardValue.Peacock, CardSuit.Queen },
            { CardValue.Rainbow, CardSuit.Queen },
            { CardValue.Rose, CardSuit.Queen },
            { CardValue.SeaStar, CardSuit.Queen },
            { CardValue.Sunflower, CardSuit.Queen }
        };

        /// <summary>
        /// The list starts filled, but Initialize clears it and addQueens refills it. After
        /// Initialize it holds the twenty queens minus the three moved into the pile, seventeen in
        /// all.
        /// </summary>
        private List<CardValue> queens = new List<CardValue> {
            CardValue.Chess, CardValue.ChewingGum, CardValue.Cookies,
            CardValue.Fire, CardValue.Hat, CardValue.Puzzle, CardValue.TieDye, CardValue.Turtle,

            CardValue.Cake, CardValue.Cat, CardValue.Dog,
            CardValue.Heart, CardValue.LadyBug, CardValue.Moon, CardValue.Pancake, CardValue.Peacock,
            CardValue.Rainbow, CardValue.Rose, CardValue.SeaStar, CardValue.Sunflower
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        void addMainCards() {
            AddCard(CardValue.Dragon);
            AddCard(CardValue.Jester);
            AddCard(CardValue.SleepingPotion);
            AddCard(CardValue.Wand);
            AddCard(CardValue.V1);
            AddCard(CardValue.V2);
            AddCard(CardValue.V3);
            AddCard(CardValue.V4);
            AddCard(CardValue.V5);
            AddCard(CardValue.V6);
            AddCard(CardValue.V7);
            AddCard(CardValue.V8);
            AddCard(CardValue.V9);
            AddCard(CardValue.V10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void addQueens() {
            // Adds each queen exactly once, so the pool holds no duplicates as long as clear ran
            // first.
            addQueen(CardValue.Chess);
            addQueen(CardValue.ChewingGum);
            addQueen(CardValue.Cookies);
            addQueen(CardValue.Fire);
            addQueen(CardValue.Hat);
            addQueen(CardValue.Puzzle);
            addQueen(CardValue.TieDye);
            addQueen(CardValue.Turtle);
            addQueen(CardValue.Cake);
            addQueen(CardValue.Cat);
            addQueen(CardValue.Dog);
            addQueen(CardValue.Heart);
            addQueen(CardValue.LadyBug);
            addQueen(CardValue.Moon);
            addQueen(CardValue.Pancake);
            addQueen(CardValue.Peacock);
            addQueen(CardValue.Rainbow);
            addQueen(CardValue.Rose);
            addQueen(CardValue.SeaStar);
            addQueen(CardValue.Sunflower);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void addQueen(CardValue queen) {
            queens.Add(queen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void addCard(CardValue card) {
            // Empty is never passed to the base, so it cannot enter the pile this way; every other
            // value, Null included, goes to the base implementation.
            switch (card) {
                case CardValue.Empty:
                    break;
                default:
                    base.addCard(card);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void clear() {
            base.clear();
            // Initialize relies on this reset; without it, addQueens would leave forty entries in
            // the pool.
            queens.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Deck() : base() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(int playersCount) {
            clear();

            addMainCards();
            addQueens();

            var rnd = getRandom();
            // Performs as many swaps as the pile has cards. Each swap exchanges two independently
            // chosen positions, which may be the same position and then change nothing.
            for (int n = 0; n < cards.Count; ++n) {
                int i = rnd.Next(0, cards.Count);
                int j = rnd.Next(0, cards.Count);
                var t = cards[i];
                cards[i] = cards[j];
                cards[j] = t;
            }

            // Runs after the shuffle, so the three queens stay at the end of the pile. rnd.Next(0,
            // Count) yields 0 to Count-1, so with twenty queens the picks range over 0..19, then
            // 0..18, then 0..17. Remove drops each pick, so no queen is appended twice.
            for (int k = 0; k < 3; ++k) {
                var queen = queens[rnd.Next(0, queens.Count)];
                queens.Remove(queen);
                cards.Add(queen);
            }
        }

        public int QueensCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Example: with pool [Cat, Dog, Rose] and one hand holding Dog in its Cards, the
                // result is 2. Queens kept in a Hand's own queen list are not checked.
                return queens.Count(q => !hands.Exists(h => h.Cards.Contains(q)));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReturnQueen(CardValue queen, int pos) {
            // Rejects a queen already in the pool and any value whose suit is not Queen, such as a
            // knight or Empty. Otherwise pos must lie between 0 and the pool size, or Insert
            // throws. Example: pool [Cat, Dog] with ReturnQueen(Rose, 1) gives [Cat, Rose, Dog].
            if (queens.Contains(queen) || !(CardSuits.ContainsKey(queen) && CardSuits[queen] == CardSuit.Queen)) {
                return;
            }
            queens.Insert(pos, queen);
        }
    }

}
