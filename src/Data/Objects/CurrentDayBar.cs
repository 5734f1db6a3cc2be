using System;
using CircularGauge;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class CurrentDayBar : IObservable
    {
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }

        public CurrentDayBar()
        {
            
        }
        
        /// <summary>
        /// Any missing value becomes 0, so a bar built from partial data reads as zero rather than
        /// null.
        /// </summary>
        public CurrentDayBar(double? open, double? high, double? low, double? close)
        {
            if(open.HasValue)
                Open = open.Value;
            else
                Open = 0;

            if (high.HasValue)
                High = high.Value;
            else
                High = 0;

            if (low.HasValue)
                Low = low.Value;
            else
                Low = 0;

            if (close.HasValue)
                Close = close.Value;
            else
                Close = 0;
        }

        /// <summary>
        /// Overwrites all four prices; copyFrom must not be null.
        /// </summary>
        public void CopyData(CurrentDayBar copyFrom)
        {
            Open = copyFrom.Open;
            High = copyFrom.High;
            Low = copyFrom.Low;
            Close = copyFrom.Close;
        }

        /// <summary>
        /// Sets the next of the gauge's three range values: called for the optimal range's start,
        /// its end and the above-optimal range's end in that order, each call moves the earlier ones down.
        /// </summary>
        internal static void SetGaugeRanges(CircularGaugeControl gauge, double value)
        {
            // Example: starting from 0, 0, 0, calls with 10, 20 and 30 leave the optimal range at
            // 10 to 20 and the above-optimal end at 30.
            gauge.OptimalRangeStartValue = gauge.OptimalRangeEndValue;
            gauge.OptimalRangeEndValue = gauge.AboveOptimalRangeEndValue;
            gauge.AboveOptimalRangeEndValue = value;
        }
    }
}
