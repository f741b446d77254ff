/*
 * Runs each turn through the base logic, then records it as LastTurn; the cast throws
 * InvalidCastException for any ITurn that is not a Turn.
 */
using System.Runtime.CompilerServices;
using BoardGames;

namespace Queens.Logic
{
    public class Logic : LogicImpl<Deck> {
        public Turn LastTurn {
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MakeTurn(ITurn _turn) {
            base.MakeTurn(_turn);
            LastTurn = (Turn)_turn;
        }
    }
}
