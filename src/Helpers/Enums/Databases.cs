/*
 * Names two database choices, implicitly numbered zero and one.
 */
namespace TheEdge.Helpers.Enums
{
    public enum Databases
    {
        DB1,
        DB2
    }
}
