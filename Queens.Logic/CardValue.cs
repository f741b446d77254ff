/*
 * Lists every card identity, with V1 to V10 equal to 1 to 10. Each member's integer is the code
 * that Turn.Parse casts from text, so reordering or inserting members changes how stored turns
 * parse.
 */
namespace Queens.Logic
{
    public enum CardValue {
        Null,

        V1 = 1,
        V2,
        V3,
        V4,
        V5,
        V6,
        V7,
        V8,
        V9,
        V10,

        Dragon,
        Jester,
        SleepingPotion,
        Wand,

        Chess,
        ChewingGum,
        Cookies,
        Fire,
        Hat,
        Puzzle,
        TieDye,
        Turtle,

        BlackKnight,
        BlueKnight,
        GreenKnight,
        RedKnight,

        Cake,
        Cat,
        Dog,
        Heart,
        LadyBug,
        Moon,
        Pancake,
        Peacock,
        Rainbow,
        Rose,
        SeaStar,
        Sunflower,

        Empty
    }
}
