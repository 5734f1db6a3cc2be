/*
 * Shows one exchange across several timeframes at once, with four statistics panels and a breadth
 * chart at M5. SetupViews stores the window and exchange first because LoadStatistics reads both
 * for every panel. When the scroll viewer loads, each gauge's value is cleared and then put back.
 * Any error from that step goes to the session log.
 */
using App.Logging;
using System;
using System.Windows;
using System.Windows.Controls;
using TheEdge.CustomControls;
using TheEdge.Data.Objects;
using TheEdge.Helpers.Enums;

namespace TheEdge.Views {
  public partial class ViewMultiTFOverview : UserControl {
    private MainWindow _owner;
    private ExchangeInfo _participant;

    internal MainWindow GetWindow() => _owner;

    internal void SetWindow(MainWindow value) => _owner = value;

    internal ExchangeInfo GetExchangeInfo() => _participant;

    internal void SetExchangeInfo(ExchangeInfo value) => _participant = value;

    public ViewMultiTFOverview() {
      InitializeComponent();
    }

    internal void SetupViews(MainWindow view, ExchangeInfo participant) {
      SetWindow(view);
      SetExchangeInfo(participant);
      // Panels run from the longest timeframe to the shortest: Weekly, Daily, M240, M60.
      LoadStatistics(Timeframe1Stats, Timeframes.Weekly);
      LoadStatistics(Timeframe2Stats, Timeframes.Daily);
      LoadStatistics(Timeframe3Stats, Timeframes.M240);
      LoadStatistics(Timeframe4Stats, Timeframes.M60);
      BreadthTab.LoadChart(GetWindow(), GetExchangeInfo(), Timeframes.M5);
    }

    private void LoadStatistics(Statistics statistics, Timeframes timeframe) {
      statistics.SetOwnerWindow(GetWindow());
      statistics.SetExchangeInfo(GetExchangeInfo());
      statistics.Gauge.LoadBreadth(GetWindow(), GetExchangeInfo(), timeframe);
      // The last flag is true only for the Daily panel.
      statistics.Stats.LoadBreadthData(GetWindow(), GetExchangeInfo(), timeframe, timeframe == Timeframes.Daily);
    }

    private void ScrollViewer_Loaded(object sender, RoutedEventArgs e) {
      ExchangeProfileCells.PrintValue<object>(this, 719, 'ʬ');
      new BreadthGauge();
      try {
        double value1 = Timeframe1Stats.Gauge.GaugeValue.Value;
        double value2 = Timeframe2Stats.Gauge.GaugeValue.Value;
        double value3 = Timeframe3Stats.Gauge.GaugeValue.Value;
        double value4 = Timeframe4Stats.Gauge.GaugeValue.Value;
        // All four values are read before any is zeroed and then assigned again, so each gauge
        // changes away from its stored value and back to it.
        Timeframe1Stats.Gauge.GaugeValue.Value = 0d;
        Timeframe2Stats.Gauge.GaugeValue.Value = 0d;
        Timeframe3Stats.Gauge.GaugeValue.Value = 0d;
        Timeframe4Stats.Gauge.GaugeValue.Value = 0d;
        Timeframe1Stats.Gauge.GaugeValue.Value = value1;
        Timeframe2Stats.Gauge.GaugeValue.Value = value2;
        Timeframe3Stats.Gauge.GaugeValue.Value = value3;
        Timeframe4Stats.Gauge.GaugeValue.Value = value4;
      } catch (Exception ex) {
        // Errors are logged and not rethrown, so a failing gauge does not break the load event.
        SessionLog.GetLogger(ViewBreadth.DecodeString(669753055, 3L, 4)).Error(ex);
      }
    }
  }
}
