/*
 * Holds chart entries in descending Date order; both the constructor that takes a list and
 * CopyData sort them on the way in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class PriceChartBars : IObservable
    {
        public List<PriceChartEntry> Bars { get; set; }

        public PriceChartBars()
        {
            Bars = new List<PriceChartEntry>();
        }

        public PriceChartBars(List<PriceChartEntry> bars)
        {
            Bars = bars.OrderByDescending(b => b.Date).ToList();
        }

        public void CopyData(PriceChartBars data)
        {
            Bars.Clear();
            // The existing list is cleared and refilled rather than replaced, so anything holding
            // a reference to Bars still sees the new data.
            Bars.AddRange(data.Bars.OrderByDescending(b => b.Date).ToList());
        }
    }
}
