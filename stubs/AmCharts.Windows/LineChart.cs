// Stand-in for amCharts for WPF (assembly AmCharts.Windows), which NuGet does not serve:
// a chart renderer is not rebuilt here. It holds what TheEdge sets and keeps the chart's
// series in step with its source, so that TabChartBreadth's visible-range code runs; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AmCharts.Windows.Core;
using AmCharts.Windows.Line;
using AmCharts.Windows.Primitives;

namespace AmCharts.Windows
{
    public class LineChart : Control
    {
        private SeriesItem firstVisibleSeriesItem;
        private SeriesItem lastVisibleSeriesItem;

        public List<LineChartGraph> Graphs { get; } = new List<LineChartGraph>();
        public CategoryGrid CategoryAxisGrid { get; set; }
        public ValueGrid LeftValueAxisGrid { get; set; }
        public ValueGrid RightValueAxisGrid { get; set; }
        public CategoryAxis CategoryAxis { get; set; }
        public ValueAxis LeftValueAxis { get; set; }
        public Legend Legend { get; } = new Legend();
        public IEnumerable SeriesSource { get; set; }
        public string IDMemberPath { get; set; }
        public List<SeriesItem> Series { get; private set; } = new List<SeriesItem>();

        public event EventHandler FirstVisibleItemChanged;
        public event EventHandler LastVisibleItemChanged;

        public SeriesItem FirstVisibleSeriesItem
        {
            get { return firstVisibleSeriesItem; }
            set { firstVisibleSeriesItem = value; FirstVisibleItemChanged?.Invoke(this, EventArgs.Empty); }
        }

        public SeriesItem LastVisibleSeriesItem
        {
            get { return lastVisibleSeriesItem; }
            set { lastVisibleSeriesItem = value; LastVisibleItemChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>Rebuilds the series from SeriesSource: one item per entry, named by IDMemberPath.</summary>
        public void Refresh()
        {
            Series = (SeriesSource ?? new object[0]).Cast<object>()
                .Select(item => new SeriesItem { Text = Convert.ToString(string.IsNullOrEmpty(IDMemberPath) ? item : item.GetType().GetProperty(IDMemberPath)?.GetValue(item)) })
                .ToList();
        }
    }

    public class Legend
    {
        public Thickness Margin { get; set; }
    }
}

namespace AmCharts.Windows.Line
{
    public class LineChartGraph
    {
        public IEnumerable DataItemsSource { get; set; }
        public string ValueMemberPath { get; set; }
        public string SeriesIDMemberPath { get; set; }
    }
}

namespace AmCharts.Windows.Core
{
    public class SeriesItem
    {
        public string Text { get; set; }
    }
}
