using System;
using App.Logging;
using System.Windows.Controls;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using AmCharts.Windows.Stock;
using AmCharts.Windows.Stock.Data;
using TheEdge.Views;
using System.Windows;
using TheEdge.Windows;
using TheEdge.Helpers.Enums;
using System.Windows.Media.Animation;
using TheEdge.CustomControls.Dialogs;

namespace TheEdge.CustomControls
{
    public partial class TabChartPrice : UserControl, IObserver
    {
        public TabChartPrice()
        {
            this.InitializeComponent();
        }

        internal MainWindow Owner { get; set; }
        internal ExchangeInfo Exchange { get; set; }
        internal PriceChartBars TimeframeBarChart { get; set; }
        internal Timeframes Timeframe { get; set; }

        /// <summary>
        /// Shows the exchange's price bars of one timeframe and follows them.
        /// </summary>
        internal void LoadPrice(MainWindow owner, ExchangeInfo exchange, Timeframes timeframe, PriceChartBars bars)
        {
            this.Spinner.ShowSpinner();
            Owner = owner;
            Exchange = exchange;
            Timeframe = timeframe;
            // Stop following the previous bars before switching to the new ones.
            TimeframeBarChart?.Detach(this);
            TimeframeBarChart = bars;
            TimeframeBarChart.Attach(this);
        }

        public void Update()
        {
            try
            {
                // A call that arrives while another is running is skipped, not queued.
                if (!isUpdating)
                {
                    isUpdating = true;
                    this.Dispatcher.Invoke(new Action(() => {
                        this.Spinner.HideSpinner();
                        // A fresh DataSet is built on every update instead of changing the old
                        // one.
                        this.stockChart1.DataSets.Clear();
                        DataSet dataSet = new DataSet();
                        dataSet.ItemsSource = this.TimeframeBarChart.Bars;
                        NotificationWindow.SetChartMemberPaths(dataSet, CurrentBoxes.DecodeString(7, typeof(Databases), 90379659), 'Ʌ', 633);
                        Breadth.BindMemberPaths(dataSet, TabChartBreadth.LookupString(null, 3, 1538573540), 'τ', 'Ϙ');
                        Breadth.BindMemberPaths(dataSet, ViewBreadth.GetMemberPath(669753059, 8L, 8), 'ˋ', '˖');
                        Breadth.BindMemberPaths(dataSet, CurrentBoxes.DecodeString(3, typeof(MainWindow), 90379654), 'γ', 'έ');
                        // "close", "box_top" and "box_bottom" name properties of the items in
                        // Bars.
                        dataSet.CloseMemberPath = "close";
                        NotificationWindow.SetChartMemberPaths(dataSet, ViewBreadth.GetMemberPath(669753062, 12L, 4), 'ȗ', 554);
                        dataSet.BoxPocMemberPath = "box_top";
                        dataSet.BoxBotMemberPath = "box_bottom";
                        this.stockChart1.DataSets.Add(dataSet);
                        this.stockChart1.UpdateLayout();
                        this.Scroller.UpdateLayout();
                    }));
                }
            }
            catch (Exception ex) { SessionLog.Instance().WriteLine(ex.ToString()); }
            // This is reached after the catch too, so an exception does not leave the flag set.
            isUpdating = false;
        }
        private bool isUpdating = false;
    }
}
