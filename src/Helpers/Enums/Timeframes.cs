/*
 * Numbers six timeframes with explicit int values, Weekly at zero through M5 at five.
 */
namespace TheEdge.Helpers.Enums
{
    public enum Timeframes : int
    {
        Weekly = 0,
        Daily = 1,
        M240 = 2,
        M60 = 3,
        M30 = 4,
        M5 = 5
    }
}
