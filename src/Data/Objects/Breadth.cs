using System;
using System.Collections.Generic;
using AmCharts.Windows.Stock.Data;
using AmCharts.Windows.Stock;
using log4net;
using TheEdge.Data.Objects;
using App.Logging;
using TheEdge.Data.Inheritance.Interfaces;
using System.Windows.Controls;

namespace TheEdge.Data.Objects {
    /// <summary>
    /// Breadth is a class which aggregates various data used to display in a chart on the GUI and the underlying data structure
    /// </summary>
    public class Breadth :Inheritance.Interfaces.IObservable
    {
        #region Instance members

        private BreadthChart _breadthChart; //holds the actual data points in the chart built using breadth
        public BreadthChart BreadthChart { get { return _breadthChart; } set { _breadthChart = value; } }

        private BreadthAggregated _breadthAgg;
        public BreadthAggregated BreadthAggregated  { get { return _breadthAgg; } set { _breadthAgg = value; } }

        #endregion

        /// <summary>
        /// Both parts are non-null after construction. The copy methods write into these existing
        /// instances instead of replacing them.
        /// </summary>
        public Breadth()
        {
            BreadthAggregated = new BreadthAggregated();
            BreadthChart = new BreadthChart();
        }

        /// <summary>
        /// Sets the DataSet property named memberPath + "MemberPath" to memberPath itself. For
        /// example, "Close" sets CloseMemberPath to "Close". A name with no matching property makes
        /// GetProperty return null, and the SetValue call then throws.
        /// </summary>
        internal static void BindMemberPaths(DataSet dataSet, string memberPath, char key1, char key2)
        {
            typeof(DataSet).GetProperty(memberPath + "MemberPath").SetValue(dataSet, memberPath);
        }

        internal sealed class ObserverList
        {
            internal List<IObserver> observers;
        }

        internal sealed class BreadthBoxState
        {
            internal IndicatorTASBoxes primaryBoxes;
            internal IndicatorTASBoxes secondaryBoxes;
            internal IndicatorTASBoxes tertiaryBoxes;
            internal IndicatorTASBoxes quaternaryBoxes;
            internal double? price;
            internal List<LandscapeChartDataPointPrice> priceEntries;
        }

    }
}
