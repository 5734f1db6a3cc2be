/*
 * Shows a market-breadth reading for one exchange and timeframe on a circular gauge. LoadBreadth
 * stores the window and exchange, stops observing the previously chosen breadth object, picks the
 * aggregated breadth for the requested interval and subscribes to it. Each Update call from that
 * subject places the gauge's range boundaries from the object's percentages and moves the needle.
 * It also colours a signed percent label and hides the loading spinner.
 */
#pragma warning disable CS0105 // using directive was specified previously
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.Logging;
using CircularGauge;
using TheEdge.Data;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using TheEdge.Views;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for BreadthGauge.xaml
    /// </summary>
    public partial class BreadthGauge : UserControl, IObserver
    {
        private MainWindow _window;
        private ExchangeInfo _exchange;
        public GaugeValue GaugeValue;
        /// <summary>
        /// The subject this control observes; LoadBreadth replaces it and moves the subscription.
        /// </summary>
        private BreadthCurrent _breadthCurrent;

        public BreadthGauge()
        {
            GaugeValue = new GaugeValue();

            InitializeComponent();
        }

        internal void LoadBreadth(MainWindow win, ExchangeInfo exchange, Timeframes interval)
        {
            //--------------
            loadingSpinner.ShowSpinner();
            SetWindow(win);
            SetExchangeInfo(exchange);
            // Detach runs before the field is replaced, so the old subject stops sending updates
            // here; the null check covers the first load.
            GetCurrent()?.Detach(this);

            //--------------
            //Draw Gauge
            gaugeControl.DataContext = GaugeValue;

            //--------------
            switch (interval)
            {
                case Timeframes.Weekly:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.BreadthW);
                    break;
                case Timeframes.Daily:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.BreadthD);
                    break;
                case Timeframes.M240:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.Breadth240);
                    break;
                case Timeframes.M60:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.Breadth60);
                    break;
                case Timeframes.M30:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.Breadth30);
                    break;
                case Timeframes.M5:
                    SetCurrent(GetExchangeInfo().Breadth.BreadthAggregated.Breadth5);
                    break;
            }

            GetCurrent().Attach(this);
        }

        #region Update
        public void Update()
        {
            //--------------
            var start = gaugeControl.MinValue + GetCurrent().NewBoxBelowPercent;
            var end = gaugeControl.MaxValue - GetCurrent().NewBoxAbovePercent;
            var diff = end - start;
            var newstart = start + (diff * GetCurrent().BelowPercent / 100);
            var newend = end - (diff * GetCurrent().AbovePercent / 100);

            CurrentDayBar.SetGaugeRanges(gaugeControl, newstart);
            CurrentDayBar.SetGaugeRanges(gaugeControl, newend);
            CurrentDayBar.SetGaugeRanges(gaugeControl, end);
            GaugeValue.SetBelowOptimalRangeEnd(gaugeControl, start);

            //--------------
            double p;
            double range;
            double rangecorrect;
            double textsqueeze;
            //--
            if (GetCurrent().AbovePercent >= GetCurrent().BelowPercent)
            {
                // With above 50 and below 25: p 25, range 90 − 50 = 40, so the needle sits at
                // 40·25/100 + 50 = 60.
                p = GetCurrent().AbovePercent - GetCurrent().BelowPercent;
                rangecorrect = newend;
                range = end - newend;
                textsqueeze = Math.Round(p, 2);
                valueText.Foreground = new SolidColorBrush(GaugeValue.PickChartColor());
            }
            else
            {
                // Here range is negative, so the needle moves from newstart toward start. Example:
                // below 50 and above 25 give newstart 50, range −40, needle 40, text "-25 %".
                p = GetCurrent().BelowPercent - GetCurrent().AbovePercent;
                rangecorrect = newstart;
                range = start - newstart;
                textsqueeze = Math.Round(p * -1d, 2);
                valueText.Foreground = new SolidColorBrush(BreadthStats.ResolveColor());
            }
            var text = textsqueeze.ToString();
            //------------
            var newvalue = (((range * p) / 100) + rangecorrect);
            GaugeValue.Value = newvalue;
            //----------------
            try
            {
                gaugeControl.UpdateLayout();
            }
            catch (Exception ex)
            {
                SessionLog.Instance().WriteLine(ex.ToString());
            }

            valueText.Text = text + " %";
            loadingSpinner.HideSpinner();
        }
        #endregion


        internal MainWindow GetWindow()
        {
            return _window;
        }

        internal void SetWindow(MainWindow window)
        {
            _window = window;
        }

        internal ExchangeInfo GetExchangeInfo()
        {
            return _exchange;
        }

        internal void SetExchangeInfo(ExchangeInfo exchange)
        {
            _exchange = exchange;
        }

        internal BreadthCurrent GetCurrent()
        {
            return _breadthCurrent;
        }

        internal void SetCurrent(BreadthCurrent current)
        {
            _breadthCurrent = current;
        }
    }
}
