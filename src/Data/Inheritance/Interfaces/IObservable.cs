/*
 * Keeps a list of observers and calls Update on each one when Notify runs, next to internal box,
 * price, bar, cell and chart-entry fields. The constructor creates the list, and Attach and Detach
 * change it.
 */
using System.Collections.Generic;

using TheEdge.Data.Objects;
using TheEdge.Helpers.Enums;

namespace TheEdge.Data.Inheritance.Interfaces
{
    public class IObservable
    {
        private Breadth.ObserverList observerList;

        internal TASBox PrimaryBox;
        internal TASBox SecondaryBox;
        internal TASBox TertiaryBox;

        internal double? LastPrice;
        internal double? TargetPrice;
        internal int? BarIndex;
        internal BoxPositions? BoxPosition;
        internal CellInfo CellInfo2;

        internal List<PriceChartEntry> PriceEntries;

        public IObservable()
        {
            observerList = new Breadth.ObserverList();
            // Attach, Detach and Notify all use this list directly.
            observerList.observers = new List<IObserver>();
        }

        public void Attach(IObserver observer)
        {
            observerList.observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            // Remove drops only the first matching entry, so an observer attached twice stays
            // attached once.
            observerList.observers.Remove(observer);
        }

        public void Notify()
        {
            // Observers are updated in the order they were attached.
            foreach (IObserver observer in observerList.observers)
            {
                observer.Update();
            }
        }
    }
}
