/*
 * Holds one price bar (open, high, low, close and date) together with the indicators attached to
 * it. When a TAS boxes indicator is attached, its top, center and bottom values are copied into
 * nullable box fields, so they can be read straight off the entry.
 */
using System;
using System.Collections.Generic;

namespace TheEdge.Data.Objects
{
    public class PriceChartEntry
    {
        private double _open;
        private double _high;
        private double _low;
        private double _close;

        /// <summary>
        /// The box levels stay null until AddIndicator receives an IndicatorTASBoxes, and each
        /// later one overwrites them.
        /// </summary>
        private double? _boxTop;
        private double? _boxCtr;
        private double? _boxBot;

        private DateTime _date;

        private List<IndicatorBase> _indicators;

        public double Open { get { return _open; } set { _open = value; } }
        public double High { get { return _high; } set { _high = value; } }
        public double Low { get { return _low; } set { _low = value; } }
        public double Close { get { return _close; } set { _close = value; } }
        public double? BoxTop { get { return _boxTop; } set { _boxTop = value; } }
        public double? BoxCtr { get { return _boxCtr; } set { _boxCtr = value; } }
        public double? BoxBot { get { return _boxBot; } set { _boxBot = value; } }
        public DateTime Date { get { return _date; } set { _date = value; } }
        public List<IndicatorBase> Indicators { get { return _indicators; } set { _indicators = value; } }

        public PriceChartEntry(double open, double high, double low, double close, DateTime date)
        {
            // The list is created here so AddIndicator can add to it at once. Replacing it with
            // null through the setter would make AddIndicator throw.
            Indicators = new List<IndicatorBase>();
            Open = open; High = high; Low = low; Close = close; Date = date;
        }

        public void AddIndicator(IndicatorBase indicator)
        {
            Indicators.Add(indicator);

            // This is an exact type match, so a subclass of IndicatorTASBoxes is kept in the list
            // but leaves the box fields unchanged.
            if (indicator.GetType() == typeof(IndicatorTASBoxes))
            {
                var boxes = indicator as IndicatorTASBoxes;

                BoxTop = boxes.Top;
                BoxCtr = boxes.Ctr;
                BoxBot = boxes.Bot;
            }
        }
    }
}
