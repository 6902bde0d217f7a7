/*
 * Days of the month are numbered 1 to 31 to match calendar day numbers, so a value casts straight
 * to a day. Last is 32, beyond the end of every month, so it cannot be used directly as a day
 * number.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeDay
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Fifth = 5,
        Sixth = 6,
        Seventh = 7,
        Eighth = 8,
        Ninth = 9,
        Tenth = 10,
        Eleventh = 11,
        Twelfth = 12,
        Thirteenth = 13,
        Fourteenth = 14,
        Fifteenth = 15,
        Sixteenth = 16,
        Seventeenth = 17,
        Eighteenth = 18,
        Nineteenth = 19,
        Twentieth = 20,
        TwentyFirst = 21,
        TwentySecond = 22,
        TwentyThird = 23,
        TwentyFourth = 24,
        TwentyFifth = 25,
        TwentySixth = 26,
        TwentySeventh = 27,
        TwentyEighth = 28,
        TwentyNinth = 29,
        Thirtieth = 30,
        ThrityFirst = 31,
        Last = 32
    }
}
