/*
 * Holds a reference to the owning MainWindow and the exchange being shown, each read and written
 * through an internal getter and setter, plus two nested classes that only carry flag and
 * chart-range fields.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Views;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for Statistics.xaml
    /// </summary>
    public partial class Statistics : UserControl
    {
        /// <summary>
        /// The exchange lives inside an ExchangeSelection built with the control, so
        /// GetExchangeInfo returns that instance's initial Exchange until SetExchangeInfo runs.
        /// </summary>
        private TabSettings.ExchangeSelection exchangeSelection = new TabSettings.ExchangeSelection();
        /// <summary>
        /// Null until SetOwnerWindow is called.
        /// </summary>
        private MainWindow ownerWindow;

        public Statistics()
        {
            this.InitializeComponent();
        }

        internal MainWindow GetOwnerWindow()
        {
            return ownerWindow;
        }

        internal void SetOwnerWindow(MainWindow window)
        {
            ownerWindow = window;
        }

        internal ExchangeInfo GetExchangeInfo()
        {
            return exchangeSelection.Exchange;
        }

        internal void SetExchangeInfo(ExchangeInfo exchangeInfo)
        {
            exchangeSelection.Exchange = exchangeInfo;
        }

        internal sealed class FlagState
        {
            internal bool IsActive;
            internal bool IsPending;
        }

        /// <summary>
        /// Pairs an index with a value for the start, end and step; nothing here checks their
        /// ranges.
        /// </summary>
        internal sealed class ChartMetrics
        {
            internal int StartIndex;
            internal double StartValue;
            internal int EndIndex;
            internal double EndValue;
            internal int StepIndex;
            internal double StepValue;
        }
    }
}
