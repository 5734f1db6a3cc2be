using AmCharts.Windows.Core;
using AmCharts.Windows.Primitives;
using App.Logging;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for TabChartBreadth.xaml
    /// </summary>
    public partial class TabChartBreadth : UserControl, IObserver
    {
        #region Fields
        MainWindow mainWindow;
        ExchangeInfo currentExchange;
        BreadthChartData currentBreadthChart;
        bool updateRunning = false;
        ChartState state = new ChartState();
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TabChartBreadth"/> class.
        /// </summary>
        public TabChartBreadth()
        {
            InitializeComponent();
            InitCharts();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the parent window.
        /// </summary>
        internal MainWindow GetParentWindow()
        {
            return mainWindow;
        }

        /// <summary>
        /// Sets the parent window.
        /// </summary>
        internal void SetParentWindow(MainWindow value)
        {
            mainWindow = value;
        }

        /// <summary>
        /// Gets the exchange shown in this tab.
        /// </summary>
        internal ExchangeInfo GetExchangeInfo()
        {
            return currentExchange;
        }

        /// <summary>
        /// Sets the exchange shown in this tab.
        /// </summary>
        internal void SetExchangeInfo(ExchangeInfo value)
        {
            currentExchange = value;
        }

        /// <summary>
        /// Gets the breadth chart data of the current timeframe.
        /// </summary>
        internal BreadthChartData GetBreadthData()
        {
            return currentBreadthChart;
        }

        /// <summary>
        /// Sets the breadth chart data of the current timeframe.
        /// </summary>
        internal void SetBreadthData(BreadthChartData value)
        {
            currentBreadthChart = value;
        }

        /// <summary>
        /// Gets the current timeframe.
        /// </summary>
        internal Timeframes GetTimeframe()
        {
            return state.Timeframe;
        }

        /// <summary>
        /// Sets the current timeframe.
        /// </summary>
        internal void SetTimeframe(Timeframes value)
        {
            state.Timeframe = value;
        }

        /// <summary>
        /// Gets or sets the remembered first visible item.
        /// </summary>
        private SeriesItem FirstVisibleItem
        {
            get { return state.FirstVisibleItem; }
            set { state.FirstVisibleItem = value; }
        }

        /// <summary>
        /// Gets or sets the remembered last visible item.
        /// </summary>
        private SeriesItem LastVisibleItem
        {
            get { return state.LastVisibleItem; }
            set { state.LastVisibleItem = value; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Loads the chart for the specified main window, exchange and timeframe.
        /// </summary>
        /// <param name="mainWindow">The main window.</param>
        /// <param name="exchange">Exchange.</param>
        /// <param name="timeframe">Timeframe.</param>
        internal void LoadChart(MainWindow mainWindow, ExchangeInfo exchange, Timeframes timeframe)
        {
            // The spinner stays up until UpdateCharts hides it, either at its end or in its catch.
            LoadingSpinner.ShowSpinner();
            SetParentWindow(mainWindow);
            SetExchangeInfo(exchange);
            SetTimeframe(timeframe);
            // Stop following the previous timeframe's data before switching, so that only the data
            // shown here notifies this tab.
            this.currentBreadthChart?.Detach(this);

            // Any timeframe not listed here falls back to the weekly breadth data, the same as
            // Weekly.
            switch (GetTimeframe())
            {
                case Timeframes.Weekly:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.W;
                    break;
                case Timeframes.Daily:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.D;
                    break;
                case Timeframes.M240:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.M240;
                    break;
                case Timeframes.M60:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.M60;
                    break;
                case Timeframes.M30:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.M30;
                    break;
                case Timeframes.M5:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.M5;
                    break;
                default:
                    this.currentBreadthChart = currentExchange.Breadth.BreadthChart.W;
                    break;
            }
            // Attach only after the switch has picked the new data. currentExchange and its
            // Breadth.BreadthChart must be non-null by this point.
            this.currentBreadthChart.Attach(this);
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            try
            {
                if (updateRunning)
                {
                    return;
                }
                updateRunning = true;
                // Dispatcher.Invoke runs UpdateCharts synchronously on the UI thread, so observers
                // can call Update from any thread. A call that arrives while one is running is
                // dropped, not queued.
                this.Dispatcher.Invoke(new System.Action(UpdateCharts));
                updateRunning = false;
            }
            catch
            {
                Update();
            }
        }

        /// <summary>
        /// Hides the price chart.
        /// </summary>
        public void HidePriceChart()
        {
            PriceChart.Visibility = Visibility.Collapsed;
            this.BreadthChart.Legend.Margin = new Thickness(0, 0, 0, 0);
        }

        /// <summary>
        /// Shows the price chart.
        /// </summary>
        public void ShowPriceChart()
        {
            PriceChart.Visibility = Visibility.Visible;
            // The legend margin is paired with price chart visibility. It is -150 at the bottom
            // when the price chart is shown and 0 when it is hidden.
            this.BreadthChart.Legend.Margin = new Thickness(0, 0, 0, -150);
        }

        /// <summary>
        /// Changes the TF.
        /// </summary>
        /// <param name="timeframe">The timeframe.</param>
        public void ChangeTF(Timeframes timeframe)
        {
            SetTimeframe(timeframe);
            // LoadChart sets the timeframe again and swaps the observed data. The Update call
            // below then redraws at once instead of waiting for the next data notification.
            LoadChart(GetParentWindow(), GetExchangeInfo(), GetTimeframe());
            Update();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Initializes the charts.
        /// </summary>
        private void InitCharts()
        {
            var gridFVSI = new CategoryGrid { Thickness = 5, Visibility = Visibility.Hidden };
            var gridFVSI2 = new ValueGrid { Thickness = 8, Visibility = Visibility.Hidden };


            var gridPrice = new CategoryGrid { Visibility = Visibility.Hidden };
            var gridPrice2 = new ValueGrid { Visibility = Visibility.Hidden };

            #region Breadth

            var xAxisFVSI = new CategoryAxis
            {
                Foreground = ((SolidColorBrush)Application.Current.Resources[DataConverter.DicBreadthChartData]),
                Stroke = ((SolidColorBrush)Application.Current.Resources[DataConverter.DicFibonacciChart])
            };

            xAxisFVSI.Thickness = 1;
            xAxisFVSI.SkipFirstValue = true;
            xAxisFVSI.SkipLastValue = true;
            xAxisFVSI.ValuesEnabled = false;

            // The breadth value axis is capped at 100, and no minimum is set.
            var yAxisFVSI = new ValueAxis
            {
                Maximum = 100,
                Stroke = ((SolidColorBrush)Application.Current.Resources[DataConverter.DicFibonacciChart]),
                Foreground = ((SolidColorBrush)Application.Current.Resources[DataConverter.DicBreadthChartData])
            };
            yAxisFVSI.SkipFirstValue = false;

            this.BreadthChart.CategoryAxisGrid = gridFVSI;
            // One value grid instance serves both the left and right axes of the breadth chart.
            this.BreadthChart.RightValueAxisGrid = gridFVSI2;
            this.BreadthChart.LeftValueAxisGrid = gridFVSI2;
            this.BreadthChart.CategoryAxis = xAxisFVSI;
            this.BreadthChart.LeftValueAxis = yAxisFVSI;
            #endregion Breadth
            #region Price
            var xAxisPrice = new CategoryAxis();
            xAxisPrice.Stroke = (SolidColorBrush)Application.Current.Resources[DataConverter.DicFibonacciChart];
            xAxisPrice.ValuesForeground = (SolidColorBrush)Application.Current.Resources[DataConverter.DicBreadthChartData];

            xAxisPrice.ValuesEnabled = false;

            var yAxisPrice = new ValueAxis
            {
                Stroke = (SolidColorBrush)Application.Current.Resources[DataConverter.DicFibonacciChart],
                ValuesForeground = (SolidColorBrush)Application.Current.Resources[DataConverter.DicBreadthChartData],
            };
            yAxisPrice.ValuesEnabled = false;

            PriceChart.CategoryAxisGrid = gridPrice;
            PriceChart.RightValueAxisGrid = gridPrice2;
            PriceChart.LeftValueAxisGrid = gridPrice2;
            PriceChart.CategoryAxis = xAxisPrice;
            PriceChart.LeftValueAxis = yAxisPrice;
            #endregion Price

            // Only the breadth chart's range is watched, and the price chart follows it.
            BreadthChart.FirstVisibleItemChanged += LineChartFirstVisibleItemChanged;
            BreadthChart.LastVisibleItemChanged += LineChartLastVisibleItemChanged;

            this.BreadthChart.Refresh();
            this.PriceChart.Refresh();

        }

        /// <summary>
        /// Rebinds all graphs to the current breadth data and restores the visible range.
        /// </summary>
        private void UpdateCharts()
        {
            try
            {
                // Read the visible range before anything is rebound, so the same view can be
                // restored afterwards.
                SeriesItem firstSeries = this.BreadthChart.FirstVisibleSeriesItem;
                SeriesItem lastSeries = this.BreadthChart.LastVisibleSeriesItem;
                // True when the user was looking at the newest item. After rebinding, the view is
                // then moved to the new last item, so fresh data stays in view instead of staying
                // pinned to an old date.
                bool showsLastItem = lastSeries != null
                    && this.BreadthChart.Series != null
                    && this.BreadthChart.Series.Any()
                    && lastSeries == this.BreadthChart.Series.Last();
                // LastVisibleItem is taken from the price chart's series, so it is compared
                // against that series' last item and not the breadth chart's.
                bool storedIsLast = this.LastVisibleItem != null
                    && this.PriceChart.Series != null
                    && this.PriceChart.Series.Any()
                    && this.LastVisibleItem == this.PriceChart.Series.Last();

                // All graphs and both charts are bound to the same Data collection. Each graph
                // picks a property of its items, and all of them key on "Date".
                this.AdvancingGraph.DataItemsSource = null;
                this.DecliningGraph.DataItemsSource = null;
                this.UnchangedGraph.DataItemsSource = null;
                this.NewLowsGraph.DataItemsSource = null;
                this.VolumeGraph.DataItemsSource = null;
                this.BreadthChart.SeriesSource = null;

                if (this.VolumeGraph.DataItemsSource != null)
                {
                    this.VolumeGraph.DataItemsSource = null;
                }
                this.VolumeGraph.DataItemsSource = GetBreadthData().Data;
                this.VolumeGraph.ValueMemberPath = "Volume";
                this.VolumeGraph.SeriesIDMemberPath = "Date";

                if (this.NewLowsGraph.DataItemsSource != null)
                {
                    this.NewLowsGraph.DataItemsSource = null;
                }
                this.NewLowsGraph.DataItemsSource = GetBreadthData().Data;
                this.NewLowsGraph.ValueMemberPath = "NewLows";
                this.NewLowsGraph.SeriesIDMemberPath = "Date";

                if (this.AdvancingGraph.DataItemsSource != null)
                {
                    this.AdvancingGraph.DataItemsSource = null;
                }
                this.AdvancingGraph.DataItemsSource = GetBreadthData().Data;
                this.AdvancingGraph.ValueMemberPath = "Advancing";
                this.AdvancingGraph.SeriesIDMemberPath = "Date";

                if (this.DecliningGraph.DataItemsSource != null)
                {
                    this.DecliningGraph.DataItemsSource = null;
                }
                this.DecliningGraph.DataItemsSource = GetBreadthData().Data;
                this.DecliningGraph.ValueMemberPath = "Declining";
                this.DecliningGraph.SeriesIDMemberPath = "Date";

                if (this.UnchangedGraph.DataItemsSource != null)
                {
                    this.UnchangedGraph.DataItemsSource = null;
                }
                this.UnchangedGraph.DataItemsSource = GetBreadthData().Data;
                this.UnchangedGraph.ValueMemberPath = "Unchanged";
                this.UnchangedGraph.SeriesIDMemberPath = "Date";

                if (this.BreadthChart.SeriesSource != null)
                {
                    this.BreadthChart.SeriesSource = null;
                }
                this.BreadthChart.SeriesSource = GetBreadthData().Data;
                this.BreadthChart.IDMemberPath = "Date";
                this.BreadthChart.Refresh();

                this.AggregateGraph.DataItemsSource = null;
                this.PriceChart.SeriesSource = null;
                this.AggregateGraph.DataItemsSource = GetBreadthData().Data;
                this.AggregateGraph.ValueMemberPath = "Price";
                this.AggregateGraph.SeriesIDMemberPath = "Date";

                if (this.PriceChart.SeriesSource != null)
                {
                    this.PriceChart.SeriesSource = null;
                }
                this.PriceChart.SeriesSource = GetBreadthData().Data;
                this.PriceChart.IDMemberPath = "Date";
                this.PriceChart.Refresh();

                // Restore by Text, not by reference, because the remembered items may come from
                // the price chart. The live breadth selection wins, and the remembered one is the
                // fallback. When no item has that Text, FirstOrDefault gives null.
                if (firstSeries != null)
                {
                    this.BreadthChart.FirstVisibleSeriesItem = this.BreadthChart.Series.FirstOrDefault(t => t.Text.Equals(firstSeries.Text));
                }
                else if (this.FirstVisibleItem != null)
                {
                    this.BreadthChart.FirstVisibleSeriesItem = this.BreadthChart.Series.FirstOrDefault(t => t.Text.Equals(this.FirstVisibleItem.Text));
                }

                // Same rule as the first item, except that a view that ended on the newest item
                // snaps to the new last item.
                if (lastSeries != null)
                {
                    if (showsLastItem)
                    {
                        this.BreadthChart.LastVisibleSeriesItem = this.BreadthChart.Series.Last();
                    }
                    else
                    {
                        this.BreadthChart.LastVisibleSeriesItem = this.BreadthChart.Series.FirstOrDefault(t => t.Text.Equals(lastSeries.Text));
                    }
                }
                else if (this.LastVisibleItem != null)
                {
                    if (storedIsLast)
                    {
                        this.BreadthChart.LastVisibleSeriesItem = this.BreadthChart.Series.Last();
                    }
                    else
                    {
                        this.BreadthChart.LastVisibleSeriesItem = this.BreadthChart.Series.FirstOrDefault(t => t.Text.Equals(this.LastVisibleItem.Text));
                    }
                }

                this.LoadingSpinner.HideSpinner();
            }
            catch (Exception ex)
            {
                SessionLog.Instance().WriteLine(ex.ToString());
                this.LoadingSpinner.HideSpinner();
            }
        }

        /// <summary>
        /// Lines the chart first visible item changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LineChartFirstVisibleItemChanged(object sender, EventArgs e)
        {
            // With an empty series there is nothing to sync, and First() below would throw.
            if (!BreadthChart.Series.Any())
            {
                return;
            }
            // When the range starts at the series' first item, the price chart is left as is. The
            // exception is a pending redraw, which makes a reset to the full range still reach it.
            if (this.BreadthChart.FirstVisibleSeriesItem != this.BreadthChart.Series.First() || this.state.NeedsRedraw)
            {
                if (this.BreadthChart.FirstVisibleSeriesItem != null)
                {
                    try
                    {
                        // SingleOrDefault throws if more than one price item shares the text. The
                        // empty catch then leaves the price chart and the remembered item
                        // unchanged.
                        this.PriceChart.FirstVisibleSeriesItem = this.PriceChart.Series.SingleOrDefault(t => t.Text.Equals(this.BreadthChart.FirstVisibleSeriesItem.Text));
                        this.FirstVisibleItem = this.PriceChart.FirstVisibleSeriesItem;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    this.PriceChart.FirstVisibleSeriesItem = null;
                    this.FirstVisibleItem = this.PriceChart.FirstVisibleSeriesItem;
                }
            }

            if (this.state.NeedsRedraw)
            {
                this.state.IsReady = true;
                // The flag clears only after both handlers have run since a refresh. Refresh sets
                // NeedsRedraw=true, IsReady=false, IsSelectionDirty=false. This handler sets
                // IsReady=true, giving !true || !false = true, so the flag is still set. The
                // last-item handler then sets IsSelectionDirty=true, giving !true || !true =
                // false. The result is the same in either order.
                this.state.NeedsRedraw = !this.state.IsReady || !this.state.IsSelectionDirty;
            }
        }

        /// <summary>
        /// Lines the chart last visible item changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LineChartLastVisibleItemChanged(object sender, EventArgs e)
        {
            // With an empty series there is nothing to sync, and Last() below would throw.
            if (!BreadthChart.Series.Any())
            {
                return;
            }
            if (this.BreadthChart.LastVisibleSeriesItem != this.BreadthChart.Series.Last() || this.state.NeedsRedraw)
            {
                if (this.BreadthChart.LastVisibleSeriesItem != null)
                {
                    // No catch here, so an exception from duplicate texts leaves this handler and
                    // goes to whatever raised the event.
                    this.PriceChart.LastVisibleSeriesItem = this.PriceChart.Series.SingleOrDefault(t => t.Text.Equals(this.BreadthChart.LastVisibleSeriesItem.Text));
                    this.LastVisibleItem = this.PriceChart.LastVisibleSeriesItem;
                }
                else
                {
                    this.PriceChart.LastVisibleSeriesItem = null;
                    this.LastVisibleItem = this.PriceChart.LastVisibleSeriesItem;
                }
            }

            if (this.state.NeedsRedraw)
            {
                this.state.IsSelectionDirty = true;
                this.state.NeedsRedraw = !this.state.IsReady || !this.state.IsSelectionDirty;
            }
        }

        /// <summary>
        /// Resets the breadth chart to its full range.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RefreshButtonClick(object sender, RoutedEventArgs e)
        {
            // Start the two-step redraw handshake. It completes once both visible-item handlers
            // have run.
            this.state.NeedsRedraw = true;
            this.state.IsReady = false;
            this.state.IsSelectionDirty = false;

            // Widen to the full range. On an empty series both items become null.
            this.BreadthChart.FirstVisibleSeriesItem = this.BreadthChart.Series.FirstOrDefault();
            this.BreadthChart.LastVisibleSeriesItem = this.BreadthChart.Series.LastOrDefault();
        }

        #endregion Private Methods

        /// <summary>
        /// Returns the string stored under the id (the last argument); the other arguments are ignored.
        /// </summary>
        internal static string LookupString(string text, int key, int id)
        {
            // Only id selects the result, and several ids share a string. An unknown id returns
            // null.
            switch (id)
            {
                case 1538572619:
                case 1538572622:
                case 1538572610:
                case 1538572623:
                    return "error|no data";
                case 1538572718:
                    return "try again";
                case 1538572888:
                    return "session ended";
                case 1538572830:
                    return "breadthshort";
                case 1538573680:
                    // Format strings for string.Format, prefixed with the configured
                    // ServerAddress.
                    return Properties.Settings.Default.ServerAddress + "/version?product={0}&current={1}";
                case 1538573713:
                    return Properties.Settings.Default.ServerAddress + "/data?db=1&source={0}&session={1}&key={2}&timeframe=";
                case 1538573562:
                    return "Logs";
                case 1538573518:
                    return "TheEdge Settings";
                case 1538573630:
                    return "TheEdge Temp";
                case 1538574181:
                    return "MainWindow";
                case 1538574190:
                    return "ExchangeWatcher";
                case 1538575564:
                    return "DisplayName";
                case 1538575581:
                    return "HH:mm:ss";
                case 1538573540:
                    return "Open";
                case 1538573049:
                    return "Top {0}";
                case 1538572997:
                case 1538572946:
                    return "bottom";
                case 1538573031:
                    return "long";
                case 1538572951:
                case 1538573035:
                    return "short";
                case 1538573961:
                case 1538574058:
                    return "#DDDDDD";
                case 1538573973:
                    return "#4892B2";
                case 1538573978:
                    return "#FFFFFF";
                case 1538574064:
                    return "#007ACC";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Holds the timeframe, the remembered visible range and the redraw flags.
        /// </summary>
        internal sealed class ChartState
        {
            /// <summary>
            /// Mutable state shared by the accessors and the handlers. NeedsRedraw, IsReady and
            /// IsSelectionDirty form the redraw handshake begun by RefreshButtonClick.
            /// </summary>
            internal Timeframes Timeframe;
            internal SeriesItem FirstVisibleItem;
            internal SeriesItem LastVisibleItem;
            internal bool NeedsRedraw;
            internal bool IsReady;
            internal bool IsSelectionDirty;
        }

        internal sealed class SeriesSelector
        {
        }
    }
}
