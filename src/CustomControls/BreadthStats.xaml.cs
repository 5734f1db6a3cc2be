using System;
using System.Windows;
using System.Windows.Controls;
using AmCharts.Windows.Stock;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;

namespace TheEdge.CustomControls
{
    public partial class BreadthStats : IObserver
    {
        /// <summary>
        /// Subject this control observes; LoadBreadthData replaces it, and Update reads every
        /// displayed figure from it.
        /// </summary>
        private BreadthCurrent _currentBreadth;

        public BreadthStats()
        {
            InitializeComponent();
        }

        MainWindow _mainWindow;
        ExchangeInfo _exchangeInfo;

        internal MainWindow ParentWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        internal ExchangeInfo Exchange
        {
            get { return _exchangeInfo; }
            set { _exchangeInfo = value; }
        }

        internal BreadthCurrent Breadth
        {
            get { return _currentBreadth; }
            set { _currentBreadth = value; }
        }

        /// <summary>
        /// Shows the spinner, then swaps the observed subject for the requested timeframe. The
        /// spinner stays visible until the subject's next Update call hides it.
        /// </summary>
        internal void LoadBreadthData(MainWindow mainWindow, ExchangeInfo exchangeInfo, Timeframes tf, bool isDaily)
        {
            Spinner.ShowSpinner();
            // For non-daily timeframes, both rows are collapsed to zero height. This method does
            // not set them back when isDaily is true.
            if (!isDaily)
            {
                RowTop.Height = new GridLength(0);
                RowBottom.Height = new GridLength(0);
            }
            _mainWindow = mainWindow;
            _exchangeInfo = exchangeInfo;
            // Detaching first stops the previously selected timeframe from still pushing updates
            // into this control. The null-conditional covers the first load, when nothing is
            // attached yet.
            _currentBreadth?.Detach(this);
            // A timeframe with no matching case keeps the previous subject, which is then
            // reattached below.
            switch (tf)
            {
                case Timeframes.Weekly:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.BreadthW;
                    break;
                case Timeframes.Daily:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.BreadthD;
                    break;
                case Timeframes.M240:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.Breadth240;
                    break;
                case Timeframes.M60:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.Breadth60;
                    break;
                case Timeframes.M30:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.Breadth30;
                    break;
                case Timeframes.M5:
                    _currentBreadth = _exchangeInfo.Breadth.BreadthAggregated.Breadth5;
                    break;
            }
            _currentBreadth.Attach(this);
        }

        /// <summary>
        /// Observer callback. Copies the subject's counts and percentages into the text blocks,
        /// adding a "%" suffix to each percentage; for example, an AbovePercent of 42 shows as
        /// "42%". It then hides the spinner shown by LoadBreadthData.
        /// </summary>
        public void Update()
        {
            NewBoxAboveText.Text = _currentBreadth.NewBoxAbove.ToString();
            NewBoxAbovePercentText.Text = _currentBreadth.NewBoxAbovePercent.ToString()+"%";
            AboveText.Text = _currentBreadth.Above.ToString();
            AbovePercentText.Text = _currentBreadth.AbovePercent.ToString()+"%";

            InsideText.Text = _currentBreadth.Inside.ToString();
            InsidePercentText.Text = _currentBreadth.InsidePercent.ToString()+"%";
            BelowText.Text = _currentBreadth.Below.ToString();
            BelowPercentText.Text = _currentBreadth.BelowPercent.ToString()+"%";
            NewBoxBelowText.Text = _currentBreadth.NewBoxBelow.ToString();
            NewBoxBelowPercentText.Text = _currentBreadth.NewBoxBelowPercent.ToString()+"%";
            Spinner.HideSpinner();
        }

        /// <summary>
        /// Takes no input and returns the theme's negative colour on every call.
        /// </summary>
        internal static System.Windows.Media.Color ResolveColor()
        {
            return Constants.ThemeColors.NegativeColor;
        }
    }
}
