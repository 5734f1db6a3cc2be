/*
 * Holds four bar series, W, D, M240 and M60, each created empty in the constructor so none of them
 * starts out null.
 */
using System;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class PriceChart : IObservable
    {
        public PriceChartBars M60 { get; set; }
        public PriceChartBars M240 { get; set; }
        public PriceChartBars D { get; set; }
        public PriceChartBars W { get; set; }

        public PriceChart()
        {
            W = new PriceChartBars();
            D = new PriceChartBars();
            M240 = new PriceChartBars();
            M60 = new PriceChartBars();
        }
    }
}
