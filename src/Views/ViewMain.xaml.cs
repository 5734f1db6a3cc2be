/*
 * Hosts the main dashboard, binding one exchange to every child tab and gauge and observing that
 * exchange so the status text follows its display name. SetupViews and SetupViewsWithList run the
 * same sequence. The list variant also hands the other exchanges to the settings tab and selects
 * the current one there.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers.Enums;

namespace TheEdge.Views {
  public partial class ViewMain : UserControl, IObserver {
    private MainWindow _owner;
    private ExchangeInfo _participant;

    internal MainWindow GetWindow() => _owner;

    internal void SetWindow(MainWindow value) => _owner = value;

    internal ExchangeInfo GetExchangeInfo() => _participant;

    internal void SetExchangeInfo(ExchangeInfo value) => _participant = value;

    public ViewMain() {
      InitializeComponent();
    }

    internal void SetupViews(MainWindow view, ExchangeInfo participant) {
      SetWindow(view);
      // Stop observing the previous exchange before the field is replaced, or the old exchange
      // would keep calling Update, which reads the new one. On the first call the field is null,
      // so nothing is detached.
      GetExchangeInfo()?.Detach(this);
      SetExchangeInfo(participant);
      BreadthStatsControl.LoadBreadthData(GetWindow(), GetExchangeInfo(), Timeframes.M5, false);
      BreadthGaugeControl.LoadBreadth(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      LandscapeTab.LoadLandscape(GetWindow(), GetExchangeInfo());
      BreadthTab.LoadChart(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      SettingsTab.Initialize(GetWindow());
      VolatilityGaugeControl.BindTimeframe(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      CellsTab.Initialize(GetWindow(), GetExchangeInfo());
      // Needs a non-null participant, since its PriceChart is read here and Attach is called on it
      // next. The price tab opens on Daily while the other views start at M5.
      PriceTab.LoadPrice(GetWindow(), GetExchangeInfo(), Timeframes.Daily, GetExchangeInfo().PriceChart.D);
      GetExchangeInfo().Attach(this);
    }

    internal void SetupViewsWithList(
      MainWindow view,
      ExchangeInfo participant,
      List<ExchangeInfo> others) {
      SetWindow(view);
      GetExchangeInfo()?.Detach(this);
      SetExchangeInfo(participant);
      BreadthStatsControl.LoadBreadthData(GetWindow(), GetExchangeInfo(), Timeframes.M5, false);
      BreadthGaugeControl.LoadBreadth(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      LandscapeTab.LoadLandscape(GetWindow(), GetExchangeInfo());
      BreadthTab.LoadChart(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      SettingsTab.Initialize(GetWindow(), others);
      VolatilityGaugeControl.BindTimeframe(GetWindow(), GetExchangeInfo(), Timeframes.M5);
      CellsTab.Initialize(GetWindow(), GetExchangeInfo());
      PriceTab.LoadPrice(GetWindow(), GetExchangeInfo(), Timeframes.Daily, GetExchangeInfo().PriceChart.D);
      // Selecting the exchange only works after SettingsTab.Initialize has been given the list
      // that fills this combo box.
      SettingsTab.exchangeComboBox.SelectedItem = GetExchangeInfo();
      GetExchangeInfo().Attach(this);
    }

    public void Update() {
      // Called by the observed exchange, and it refreshes the status bar with that exchange's
      // display name.
      StatusText.Text = GetExchangeInfo().DisplayName;
    }
  }
}
