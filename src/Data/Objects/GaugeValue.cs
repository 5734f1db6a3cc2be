/*
 * Exposes one double for data binding, stored in a DoubleBox, and raises PropertyChanged whenever
 * it is assigned. Static helpers set a circular gauge's below-optimal range end and return the
 * theme's positive color, and nested types hold a nullable amount and chart state.
 */
using AmCharts.Windows.Stock;
using CircularGauge;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using TheEdge.Views;
using TheEdge.Windows;
using TheEdge.CustomControls;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using MaterialDesignThemes.Wpf;

namespace TheEdge.Data.Objects {
    public class GaugeValue : INotifyPropertyChanged {
        public double Value {
            get { return _Value.Amount; }
            // The event fires on every assignment, even when the new amount equals the old one.
            set { 
                _Value.Amount = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Value"));
            }
        }
        IndicatorTASBoxes.DoubleBox _Value = new IndicatorTASBoxes.DoubleBox();

        public event PropertyChangedEventHandler PropertyChanged;

        internal static void SetBelowOptimalRangeEnd(CircularGaugeControl gauge, double value) {
            gauge.BelowOptimalRangeEndValue = value;
        }

        internal static System.Windows.Media.Color PickChartColor() {
            return Constants.ThemeColors.PositiveColor;
        }

        internal sealed class NullableValueHolder {
            internal double? Amount;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct ChartContext {
            internal MainWindow Window;
            internal LandscapeChart Chart;
            internal bool IsActive;
            internal bool IsVisible;
        }
    }
}
