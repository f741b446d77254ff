/*
 * Suit categories; Deck.CardSuits maps every real card value onto one.
 */
namespace Queens.Logic
{
    public enum CardSuit {
        Number,
        King,
        Queen,

        Dragon,
        Jester,
        SleepingPotion,
        Wand,
        Knight
    }
}
