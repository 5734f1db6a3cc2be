/*
 * Lists indicator kinds; it holds one member, implicitly numbered zero.
 */
namespace TheEdge.Helpers.Enums
{
    public enum TAIndicators
    {
        TASBoxes
    }
}
