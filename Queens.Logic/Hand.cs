/*
 * Extends the generic hand with its own list of queens, kept apart from its Cards and not
 * inspected by Deck.QueensCount. AddQueen accepts duplicates, RemoveQueen drops every copy of a
 * value, and RemoveQueenAt throws for an index out of range.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BoardGames;

namespace Queens.Logic
{
    public class Hand : Hand<CardValue> {
        private List<CardValue> queens = new List<CardValue>();

        public int QueensCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return queens.Count; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddQueen(CardValue queen) {
            queens.Add(queen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveQueenAt(int index) {
            queens.RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveQueen(CardValue queen) {
            queens.RemoveAll(q => q == queen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Hand() : base() {
        }
    }
}
