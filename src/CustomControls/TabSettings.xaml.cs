/*
 * Settings tab code-behind that holds the main window, runs a one-second timer to refresh a
 * last-update time display, and turns check box and exchange selector changes into window
 * behaviour and view changes. One of the Initialize overloads must run before any handler fires,
 * because every handler dereferences MainWindow. The timer callback runs off the UI thread, takes
 * a non-blocking lock so overlapping ticks are skipped, and moves the text update onto the UI
 * thread through the Dispatcher. The one-argument overload hides the exchange selector, while the
 * two-argument overload fills it from the given list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using App.Logging;
using TheEdge.Data.Objects;
using TheEdge.Helpers;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for TabSettings.xaml
    /// </summary>
    public partial class TabSettings
    {
        #region Properties

        private MainWindow _mainWindow;

        public MainWindow MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        private Timer _timer;

        private Timer UpdateTimer
        {
            get { return _timer; }
            set { _timer = value; }
        }

        private readonly object _lock = new object();

        #endregion

        public TabSettings()
        {
            InitializeComponent();
        }

        #region Methods

        public void Initialize(MainWindow mainWindow)
        {
            MainWindow = mainWindow;

            // Disposing any earlier timer first keeps repeated Initialize calls from leaving
            // several timers ticking; the new one fires first after one second, then every second.
            UpdateTimer?.Dispose();
            UpdateTimer = new Timer(OnTimerTick, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));

            statusTextBlock.Text = Constants.GetAssemblyVersion();
            priceChartCheckBox.IsChecked = true;

            exchangeComboBox.Visibility = Visibility.Collapsed;
        }

        public void Initialize(MainWindow mainWindow, List<ExchangeInfo> exchanges)
        {
            MainWindow = mainWindow;

            UpdateTimer?.Dispose();
            UpdateTimer = new Timer(OnTimerTick, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));

            statusTextBlock.Text = Constants.GetAssemblyVersion();
            priceChartCheckBox.IsChecked = true;

            exchangeComboBox.ItemsSource = exchanges;
            // The display member path comes from a lookup rather than a literal.
            exchangeComboBox.DisplayMemberPath = TabChartBreadth.LookupString(null, 2, 1538575564);
        }

        private void OnTimerTick(object state)
        {
            // TryEnter fails instead of waiting when an earlier tick still holds the lock, so a
            // slow UI thread causes ticks to be dropped rather than queued.
            if (!Monitor.TryEnter(_lock))
            {
                return;
            }

            try
            {
                // Invoke blocks until the UI thread has run the update, so the lock covers the
                // whole update and any exception thrown there surfaces here to be logged.
                Dispatcher.Invoke(new Action(UpdateLastUpdate), new object[0]);
            }
            catch (Exception ex)
            {
                SessionLog.GetLogger("TabSettings").Error(ex);
                SessionLog.Instance().WriteLine(ex.ToString());
            }
            finally
            {
                // Only reached after a successful TryEnter, so each exit pairs with an enter.
                Monitor.Exit(_lock);
            }
        }

        private void UpdateLastUpdate()
        {
            // Converts UTC to the system time zone with this id; if the machine lacks that zone
            // the call throws, and the exception reaches the catch in OnTimerTick.
            DateTime now = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");

            lastUpdateTextBlock.Text = now.ToString(TabChartBreadth.LookupString(null, 1, 1538575581));
        }

        #endregion

        #region Events

        private void EnabledCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.Topmost = true;
        }

        private void EnabledCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.Topmost = false;
        }

        private void ResizableCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.ResizeMode = ResizeMode.NoResize;
        }

        private void ResizableCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.ResizeMode = ResizeMode.CanResize;
        }

        private void PriceChartCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.MainView.BreadthTab.ShowPriceChart();
        }

        private void PriceChartCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.MainView.BreadthTab.HidePriceChart();
        }

        private void ExchangeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is cast with as, so a selection that is not an ExchangeInfo passes null
            // to the view setup.
            MainWindow.MainView.SetupViewsWithList(MainWindow, exchangeComboBox.SelectedItem as ExchangeInfo, MainWindow.GetViewModel().GetExchanges());
        }

        #endregion

        internal sealed class ExchangeSelection
        {
            internal ExchangeInfo Exchange;
        }
    }
}
