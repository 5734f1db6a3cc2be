/*
 * Pairs an integer position with an optional price, where a null Price stands for a point with no
 * value; a nested holder wraps one integer field.
 */
using CircularGauge;
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class LandscapeChartDataPointPrice
    {
        public int Index { get; set; }
        public double? Price { get; set; }

        public LandscapeChartDataPointPrice(int index, double? price)
        {
            Index = index;
            Price = price;
        }

        internal sealed class PriceIndexHolder
        {
            internal int Value;
        }
    }
}
