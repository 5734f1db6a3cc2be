// Stand-in for amCharts for WPF's grids and axes (see LineChart.cs): plain holders of what TheEdge sets.
using System.Windows;
using System.Windows.Media;

namespace AmCharts.Windows.Primitives
{
    public class PlotGrid
    {
        public double Thickness { get; set; }
        public Visibility Visibility { get; set; }
        public int CountHint { get; set; }
    }

    public class CategoryGrid : PlotGrid
    {
    }

    public class ValueGrid : PlotGrid
    {
    }

    public class Axis
    {
        public Brush Foreground { get; set; }
        public Brush Stroke { get; set; }
        public Brush ValuesForeground { get; set; }
        public double Thickness { get; set; }
        public bool SkipFirstValue { get; set; }
        public bool SkipLastValue { get; set; }
        public bool ValuesEnabled { get; set; }
    }

    public class CategoryAxis : Axis
    {
    }

    public class ValueAxis : Axis
    {
        public double Maximum { get; set; }
    }
}
