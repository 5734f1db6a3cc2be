/*
 * Shows one exchange's landscape chart and redraws it whenever that chart notifies this control.
 * LoadLandscape must run before any Update, because Update reads the chart it stores.
 * LoadLandscape shows the spinner, detaches from the chart it watched before and attaches to the
 * new one. Update goes through Dispatcher.Invoke so that it can change the graphs even when the
 * notification comes from another thread, and it hides the spinner when it is done.
 */
using System;
using System.Windows.Controls;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for TabChartLandscape.xaml: the exchange's TAS boxes, new boxes and price on W, D, 240 and 60.
    /// </summary>
    public partial class TabChartLandscape : UserControl, IObserver
    {
        private LandscapeChart landscapeChart;

        public TabChartLandscape()
        {
            InitializeComponent();
        }

        internal void LoadLandscape(MainWindow mainWindow, ExchangeInfo exchange)
        {
            LoadingSpinner.ShowSpinner();
            // Detaching first stops the previous exchange's chart from still calling Update and
            // overwriting this view. The null check covers the first load, when no chart has been
            // attached yet.
            landscapeChart?.Detach(this);
            landscapeChart = exchange.LandscapeChart;
            landscapeChart.Attach(this);
        }

        public void Update()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                BoxesGraph.DataItemsSource = landscapeChart.LandscapeChartTASBoxDataPoints;
                NewBoxesGraph.DataItemsSource = landscapeChart.LandscapeChartNewTASBoxDataPoints;
                PriceGraph.DataItemsSource = landscapeChart.LandscapeChartPriceDataPoints;
                // SeriesSource is set before Refresh so that the refresh rebuilds the series from
                // the new box points.
                Chart.SeriesSource = landscapeChart.LandscapeChartTASBoxDataPoints;
                Chart.Refresh();
                LoadingSpinner.HideSpinner();
            }));
        }

        /// <summary>
        /// The title of an indicator.
        /// </summary>
        internal struct IndicatorLabel
        {
            internal string Text;
        }
    }
}
