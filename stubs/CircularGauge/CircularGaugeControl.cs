// Stand-in for the CircularGauge library (assembly CircularGauge), which NuGet does not serve:
// a gauge renderer is not rebuilt here. It holds the scale and the range values that TheEdge sets; it draws nothing.
using System.Windows.Controls;

namespace CircularGauge
{
    public class CircularGaugeControl : Control
    {
        public double MinValue { get; set; } = 0;
        public double MaxValue { get; set; } = 100;
        public double BelowOptimalRangeEndValue { get; set; }
        public double OptimalRangeStartValue { get; set; }
        public double OptimalRangeEndValue { get; set; }
        public double AboveOptimalRangeEndValue { get; set; }
    }
}
