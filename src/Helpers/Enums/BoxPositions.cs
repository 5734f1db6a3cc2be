/*
 * Names eleven box placements with explicit values from zero to ten, so stored numbers keep their
 * meaning.
 */
namespace TheEdge.Helpers.Enums
{
    public enum BoxPositions
    {
        LSTop = 0,
        LSBottom = 1,
        Top = 2,
        Bottom = 3,
        Long = 4,
        Short = 5,
        New = 6,
        NewInside = 7,
        NewAbove = 8,
        NewBelow = 9,
        Neutral = 10
    }
}
