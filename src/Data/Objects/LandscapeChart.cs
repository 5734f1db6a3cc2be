/*
 * Holds four indicator box sets (W, D, 240 and 60) and a nullable price, storing all of them in
 * one shared BreadthBoxState, and exposes them as three lists of four points keyed 1 to 4. One
 * list holds every box set, one holds only the sets whose NewBoxAppearing is true, and one repeats
 * the price. Both constructors and CopyData build these lists in the same key order, so index i of
 * each list refers to the same position. The static helpers at the end each wrap a single call to
 * the chart library, the framework's encoding or time-zone APIs, or a string comparison.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using AmCharts.Windows.Primitives;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class LandscapeChart : IObservable
    {

        /// <summary>
        /// Backing store for the four box properties, the price and the price list; each of those
        /// properties reads and writes this object instead of a field of its own.
        /// </summary>
        private Breadth.BreadthBoxState boxState = new Breadth.BreadthBoxState();

        public IndicatorTASBoxes TASBoxW
        {
            get
            {
                return this.boxState.primaryBoxes;
            }
            set
            {
                this.boxState.primaryBoxes = value;
            }
        }

        public IndicatorTASBoxes TASBoxD
        {
            get
            {
                return this.boxState.secondaryBoxes;
            }
            set
            {
                this.boxState.secondaryBoxes = value;
            }
        }

        public IndicatorTASBoxes TASBox240
        {
            get
            {
                return this.boxState.tertiaryBoxes;
            }
            set
            {
                this.boxState.tertiaryBoxes = value;
            }
        }

        public IndicatorTASBoxes TASBox60
        {
            get
            {
                return this.boxState.quaternaryBoxes;
            }
            set
            {
                this.boxState.quaternaryBoxes = value;
            }
        }

        public double? Price
        {
            get
            {
                return this.boxState.price;
            }
            set
            {
                this.boxState.price = value;
            }
        }

        /// <summary>
        /// Same length and key order as the all-boxes list, but entries whose box has no new box
        /// appearing carry null instead of the box.
        /// </summary>
        private List<LandscapeChartDataPoint> newTASBoxDataPoints;
        public List<LandscapeChartDataPoint> LandscapeChartNewTASBoxDataPoints
        {
            get
            {
                return newTASBoxDataPoints;
            }
            set
            {
                newTASBoxDataPoints = value;
            }
        }

        private List<LandscapeChartDataPoint> TASBoxDataPoints;
        public List<LandscapeChartDataPoint> LandscapeChartTASBoxDataPoints
        {
            get
            {
                return TASBoxDataPoints;
            }
            set
            {
                TASBoxDataPoints = value;
            }
        }

        public List<LandscapeChartDataPointPrice> LandscapeChartPriceDataPoints
        {
            get
            {
                return this.boxState.priceEntries;
            }
            set
            {
                this.boxState.priceEntries = value;
            }
        }

        /// <summary>
        /// Creates empty box sets and four price points with null prices, so price consumers find
        /// keys 1 to 4. The all-boxes list and the new-box list start empty here and are only
        /// filled by CopyData.
        /// </summary>
        public LandscapeChart()
        {
            TASBoxW = new IndicatorTASBoxes();
            TASBoxD = new IndicatorTASBoxes();
            TASBox240 = new IndicatorTASBoxes();
            TASBox60 = new IndicatorTASBoxes();
            LandscapeChartTASBoxDataPoints = new List<LandscapeChartDataPoint>();
            LandscapeChartPriceDataPoints = new List<LandscapeChartDataPointPrice>();
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(1, null));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(2, null));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(3, null));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(4, null));
            LandscapeChartNewTASBoxDataPoints = new List<LandscapeChartDataPoint>();
        }

        /// <summary>
        /// The box arguments must not be null: the NewBoxAppearing checks below dereference each
        /// one and would throw.
        /// </summary>
        public LandscapeChart(IndicatorTASBoxes tasBoxW, IndicatorTASBoxes tasBoxD, IndicatorTASBoxes tasBox240, IndicatorTASBoxes tasBox60, double? price)
        {
            TASBoxW = tasBoxW;
            TASBoxD = tasBoxD;
            TASBox240 = tasBox240;
            TASBox60 = tasBox60;
            Price = price;
            LandscapeChartTASBoxDataPoints = new List<LandscapeChartDataPoint>();
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, TASBoxW));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, TASBoxD));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, TASBox240));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, TASBox60));

            LandscapeChartNewTASBoxDataPoints = new List<LandscapeChartDataPoint>();
            // NewBoxAppearing is a nullable bool, so both null and false give a placeholder. For
            // example, if D's flag is null and the others are true, the list is (1,W), (2,null),
            // (3,240), (4,60).
            if (TASBoxW.NewBoxAppearing.HasValue && TASBoxW.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, TASBoxW));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, null));
            }
            if (TASBoxD.NewBoxAppearing.HasValue && TASBoxD.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, TASBoxD));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, null));
            }
            if (TASBox240.NewBoxAppearing.HasValue && TASBox240.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, TASBox240));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, null));
            }
            if (TASBox60.NewBoxAppearing.HasValue && TASBox60.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, TASBox60));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, null));
            }

            // The one price is repeated at all four keys; a price of 101.5 gives (1,101.5),
            // (2,101.5), (3,101.5), (4,101.5), and a null price gives four null entries.
            LandscapeChartPriceDataPoints = new List<LandscapeChartDataPointPrice>();
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(1, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(2, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(3, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(4, Price));
        }

        /// <summary>
        /// Calls CopyData on this chart's own box instances rather than taking the source's
        /// instances, then clears and refills the existing lists, so anything holding these list
        /// objects keeps the same references. copyFrom and this chart's four boxes must not be
        /// null. After the default constructor, this is what first fills the all-boxes and new-box
        /// lists.
        /// </summary>
        public void CopyData(LandscapeChart copyFrom)
        {
            TASBoxW.CopyData(copyFrom.TASBoxW);
            TASBoxD.CopyData(copyFrom.TASBoxD);
            TASBox240.CopyData(copyFrom.TASBox240);
            TASBox60.CopyData(copyFrom.TASBox60);
            // Set before the lists are rebuilt, because the price points read Price.
            Price = copyFrom.Price;
            
            LandscapeChartTASBoxDataPoints.Clear();
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, TASBoxW));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, TASBoxD));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, TASBox240));
            LandscapeChartTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, TASBox60));

            LandscapeChartPriceDataPoints.Clear();
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(1, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(2, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(3, Price));
            LandscapeChartPriceDataPoints.Add(new LandscapeChartDataPointPrice(4, Price));
            LandscapeChartNewTASBoxDataPoints.Clear();
            // NewBoxAppearing is read after the box data has been copied, so the flags reflect the
            // copied values and not the old ones.
            if (TASBoxW.NewBoxAppearing.HasValue && TASBoxW.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, TASBoxW));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(1, null));
            }
            if (TASBoxD.NewBoxAppearing.HasValue && TASBoxD.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, TASBoxD));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(2, null));
            }
            if (TASBox240.NewBoxAppearing.HasValue && TASBox240.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, TASBox240));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(3, null));
            }
            if (TASBox60.NewBoxAppearing.HasValue && TASBox60.NewBoxAppearing.Value == true)
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, TASBox60));
            }
            else
            {
                LandscapeChartNewTASBoxDataPoints.Add(new LandscapeChartDataPoint(4, null));
            }
        }

        /// <summary>
        /// Returns only the green byte of the colour; the colour is taken by reference, and this
        /// method does not modify it.
        /// </summary>
        internal static byte GetGreenChannel(ref Color color, char key1, short key2)
        {
            return color.G;
        }

        /// <summary>
        /// Sets only the grid's CountHint from countHint.
        /// </summary>
        internal static void ApplyPlotGridSettings<TGrid>(TGrid plotGrid, int countHint, int key1, int key2) where TGrid : PlotGrid
        {
            plotGrid.CountHint = countHint;
        }

        /// <summary>
        /// Sets only the axis's ValuesEnabled flag.
        /// </summary>
        internal static void ApplyAxisSettings<TAxis>(TAxis axis, bool valuesEnabled, int key1, char key2) where TAxis : Axis
        {
            axis.ValuesEnabled = valuesEnabled;
        }

        /// <summary>
        /// Always returns UTF-8, whatever the arguments.
        /// </summary>
        internal static Encoding ResolveEncoding(int key1, int key2)
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// Both arguments must be strings or null, or the cast throws InvalidCastException. The
        /// string operator compares by value, ordinally, so "a" and a separately built "a" are not
        /// different, and null differs from any non-null string.
        /// </summary>
        internal static bool AreStringsDifferent<TFirst, TSecond>(TFirst first, TSecond second, int key1, int key2) where TFirst : class where TSecond : class
        {
            return (string)(object)first != (string)(object)second;
        }

        internal static DateTime ConvertToTimeZone<TZone>(DateTime dateTime, TZone timeZoneId, short key1, short key2) where TZone : class
        {
            // timeZoneId must be a string or null, or the cast throws. An identifier unknown to
            // the system makes the framework call throw TimeZoneNotFoundException.
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dateTime, (string)(object)timeZoneId);
        }
    }
}
