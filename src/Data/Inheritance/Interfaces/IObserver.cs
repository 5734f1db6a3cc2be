/*
 * Declares a single parameterless notification hook for observing types to implement.
 */
namespace TheEdge.Data.Inheritance.Interfaces
{
    public interface IObserver
    {
        void Update();
    }
}
