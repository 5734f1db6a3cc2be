/*
 * Holds one Boxes indicator reading: top, center and bottom levels plus a flag for a new box
 * appearing. Every constructor registers the same name and TASBoxes type with the base class.
 * CopyData then moves all four values across from another instance. The center level is kept in a
 * GaugeValue.NullableValueHolder, and nested types group box bounds, a single amount, breadth
 * state and background workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using AmCharts.Windows.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using TheEdge.Helpers;
using System.Windows;

using TheEdge.Helpers.Enums;
using TheEdge.Views;
using System.Timers;
using TheEdge.Data;
using CircularGauge;

namespace TheEdge.Data.Objects
{
    public class IndicatorTASBoxes : IndicatorBase
    {
        public double? Top { get { return _Top; } set { _Top = value; } }
        double? _Top;

        /// <summary>
        /// Reads and writes go through this instance's own holder, so assigning Ctr from another
        /// object copies the value and never shares the holder.
        /// </summary>
        public double? Ctr { get { return _Ctr.Amount; } set { _Ctr.Amount = value; } }

        public double? Bot { get { return bottom; } set { bottom = value; } }

        public bool? NewBoxAppearing { get { return newBoxAppearing; } set { newBoxAppearing = value; } }

        GaugeValue.NullableValueHolder _Ctr = new GaugeValue.NullableValueHolder();

        public IndicatorTASBoxes()
            : base("Boxes", TAIndicators.TASBoxes)
        {
        }

        /// <summary>
        /// NewBoxAppearing is true only when position contains "box" in any letter case. For
        /// example, "NewBox" lowers to "newbox" and matches, and anything else leaves it false.
        /// position must not be null, since ToLower is called on it.
        /// </summary>
        public IndicatorTASBoxes(double? top, double? ctr, double? bot, string position)
            : base("Boxes", TAIndicators.TASBoxes)
        {
            Top = top;
            Ctr = ctr;
            Bot = bot;
            NewBoxAppearing = false;

            if (position.ToLower().Contains("box"))
            {
                NewBoxAppearing = true;
            }
        }

        /// <summary>
        /// Unlike the four-argument constructor, this one never assigns NewBoxAppearing.
        /// </summary>
        public IndicatorTASBoxes(double? top, double? ctr, double? bot)
            : base("Boxes", TAIndicators.TASBoxes)
        {
            Top = top;
            Ctr = ctr;
            Bot = bot;
        }

        public void CopyData(IndicatorTASBoxes copyFrom)
        {
            this.Top = copyFrom.Top;
            this.Ctr = copyFrom.Ctr;
            this.Bot = copyFrom.Bot;
            this.NewBoxAppearing = copyFrom.NewBoxAppearing;
        }

        internal sealed class BoxValues
        {
            internal int Index;
            internal double Low;
            internal double High;
        }

        internal sealed class DoubleBox
        {
            internal double Amount;
        }

        internal sealed class BreadthContext
        {
            internal BreadthCurrent Current;
            internal bool IsPending;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal struct LoadState
        {
            internal List<ExchangeInfo> Exchanges;
            internal BackgroundWorker LoadWorker;
            internal BackgroundWorker RefreshWorker;
            internal BackgroundWorker SaveWorker;
            internal BackgroundWorker ExportWorker;
            internal BackgroundWorker SyncWorker;
        }
    }
}
