/*
 * Gauge control that observes one TASBox of an exchange and shows the box's height, capped at 10,
 * on a circular gauge and as text. BindTimeframe shows a loading spinner, detaches from any box it
 * watched before, picks the box for the requested timeframe from the exchange's current boxes, and
 * attaches itself to it. Update, the IObserver callback, recomputes the value, writes it into
 * GaugeValue, which is bound as the gauge's DataContext, and then hides the spinner.
 */
using System;
using App.Logging;
using System.Windows;
using System.Windows.Controls;
using CircularGauge;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using TheEdge.Windows;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for VolatilityGauge.xaml
    /// </summary>
    public partial class VolatilityGauge : IObserver
    {
        #region Properties

        private MainWindow _mainWindow;

        internal MainWindow GetMainWindow()
        {
            return _mainWindow;
        }

        internal void SetMainWindow(MainWindow value)
        {
            _mainWindow = value;
        }

        private ExchangeInfo _exchange;

        internal ExchangeInfo GetExchangeInfo()
        {
            return _exchange;
        }

        internal void SetExchangeInfo(ExchangeInfo value)
        {
            _exchange = value;
        }

        /// <summary>
        /// Created in the constructor; BindTimeframe sets it as the gauge's DataContext and Update
        /// writes the computed value into it.
        /// </summary>
        public GaugeValue GaugeValue;

        private TASBox _tasBox;

        internal TASBox GetTasBox()
        {
            return _tasBox;
        }

        internal void SetTasBox(TASBox value)
        {
            _tasBox = value;
        }

        #endregion

        public VolatilityGauge()
        {
            InitializeComponent();

            GaugeValue = new GaugeValue();
        }

        #region Methods

        internal void BindTimeframe(MainWindow mainWindow, ExchangeInfo exchange, Timeframes timeframe)
        {
            loadingSpinner.ShowSpinner();

            SetMainWindow(mainWindow);
            SetExchangeInfo(exchange);
            // Detaching the old box first stops it from driving this gauge after a timeframe
            // change; the null-conditional covers the first bind, when no box is set yet.
            GetTasBox()?.Detach(this);

            gaugeControl.DataContext = GaugeValue;

            // A timeframe without a case leaves the previously held box in place, so that same box
            // is reattached below.
            switch (timeframe)
            {
                case Timeframes.Weekly:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.W);
                    break;
                case Timeframes.Daily:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.D);
                    break;
                case Timeframes.M240:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.M240);
                    break;
                case Timeframes.M60:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.M60);
                    break;
                case Timeframes.M30:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.M30);
                    break;
                case Timeframes.M5:
                    SetTasBox(GetExchangeInfo().CurrentBoxes.M5);
                    break;
            }

            GetTasBox().Attach(this);
        }

        public void Update()
        {
            // Stays 0 when either bound is missing, so the gauge then reads zero.
            double atr10 = 0;

            if (GetTasBox().Top != null && GetTasBox().Bot != null)
            {
                atr10 = GetTasBox().Top.Value - GetTasBox().Bot.Value;
            }

            // Caps the reading at 10; for example Top 105.5 and Bot 92.25 give 13.25, which is
            // shown as 10.
            if (atr10 > 10)
            {
                atr10 = 10;
            }

            GaugeValue.Value = Math.Round(atr10, 2);

            try
            {
                gaugeControl.UpdateLayout();
            }
            catch (Exception ex)
            {
                SessionLog.Instance().WriteLine(ex.ToString());
            }

            // Uses the same two-decimal rounding as the gauge, so 3.456 shows as 3.46 in both
            // places.
            valueTextBlock.Text = Math.Round(atr10, 2).ToString();

            // Hides the spinner shown in BindTimeframe once a value is on screen.
            loadingSpinner.HideSpinner();
        }

        #endregion
    }
}
