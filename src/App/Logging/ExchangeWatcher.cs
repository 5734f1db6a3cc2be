/*
 * Keeps a list of exchanges built from Constants.SupportedExchanges and refreshes each one through
 * a shared ExchangeFeedClient on background workers. LoadExchanges starts three independent
 * workers per exchange. Each worker runs one or two sync calls on the feed client, then hands the
 * same ExchangeInfo to its completion handler. That handler calls Notify on the parts of the
 * exchange's object graph it covers, or logs the error instead. The constructor must run before
 * LoadExchanges, since it creates both the feed client and the exchange list.
 */
namespace App.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using TheEdge.Data.Objects;
    using TheEdge.Helpers;

    sealed class ExchangeWatcher
    {
        private ExchangeFeedClient dataSource;
        private System.ComponentModel.BackgroundWorker loadDataTasksWorker;
        private System.ComponentModel.BackgroundWorker loadWeeklyDataTasksWorker;
        private System.ComponentModel.BackgroundWorker updateIndexBreadthWorker;
        private System.ComponentModel.BackgroundWorker updateTASBoxesWorker;
        private System.ComponentModel.BackgroundWorker monthlyUpdatesWorker;
        private System.ComponentModel.BackgroundWorker soloBreadthUpdateTask;
        private System.ComponentModel.BackgroundWorker loadDataFilesTasksWorker;
        private System.ComponentModel.BackgroundWorker extraTasksWorker;
        /// <summary>
        /// Holds the exchange list plus several worker slots; getState/setState and some of the
        /// worker accessors below read and write its members rather than fields of this class.
        /// </summary>
        private IndicatorTASBoxes.LoadState state;

        /// <summary>
        /// Returns the list the constructor fills; every exchange lookup in this class goes through
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
         public System.Collections.Generic.List<ExchangeInfo> getState ( ) => state.Exchanges;

        [System.Runtime.CompilerServices.SpecialName]
         public void setState (System.Collections.Generic.List<ExchangeInfo> value) => state.Exchanges = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal ExchangeFeedClient GetDataSource ( ) => dataSource;

        [System.Runtime.CompilerServices.SpecialName]
         internal void setDataSource (ExchangeFeedClient value) => dataSource = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker ChartWorker ( ) => loadDataTasksWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetChartWorker (System.ComponentModel.BackgroundWorker value) => loadDataTasksWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker TrendWorker ( ) => state.LoadWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetTrendWorker (System.ComponentModel.BackgroundWorker value) => state.LoadWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker BoxesStoreWorker ( ) => state.RefreshWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetBoxesStoreWorker (System.ComponentModel.BackgroundWorker value) => state.RefreshWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker GaugeWorker ( ) => loadWeeklyDataTasksWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetGaugeWorker (System.ComponentModel.BackgroundWorker value) => loadWeeklyDataTasksWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker SummaryWorker ( ) => updateIndexBreadthWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetSummaryWorker (System.ComponentModel.BackgroundWorker value) => updateIndexBreadthWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker AggregateWorker ( ) => state.SaveWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetAggregateWorker (System.ComponentModel.BackgroundWorker value) => state.SaveWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker DetailWorker ( ) => state.ExportWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetDetailWorker (System.ComponentModel.BackgroundWorker value) => state.ExportWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker getUpdateBreadthTASBoxesWorker ( ) => state.SyncWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void setUpdateBreadthTASBoxesWorker (System.ComponentModel.BackgroundWorker value) => state.SyncWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker LandscapeWorker ( ) => updateTASBoxesWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetLandscapeWorker (System.ComponentModel.BackgroundWorker value) => updateTASBoxesWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker CellWorker ( ) => monthlyUpdatesWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetCellWorker (System.ComponentModel.BackgroundWorker value) => monthlyUpdatesWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker BoxesWorker ( ) => soloBreadthUpdateTask;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetBoxesWorker (System.ComponentModel.BackgroundWorker value) => soloBreadthUpdateTask = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker BreadthWorker ( ) => loadDataFilesTasksWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetBreadthWorker (System.ComponentModel.BackgroundWorker value) => loadDataFilesTasksWorker = value;

        [System.Runtime.CompilerServices.SpecialName]
         internal System.ComponentModel.BackgroundWorker ExtraWorker ( ) => extraTasksWorker;

        [System.Runtime.CompilerServices.SpecialName]
         internal void SetExtraWorker (System.ComponentModel.BackgroundWorker value) => extraTasksWorker = value;

        /// <summary>
        /// Creates the feed client from the main window, then installs a new empty list before the
        /// loop so the Add calls have a target. One ExchangeInfo is added per supported exchange,
        /// copying its display name and ticker, and storing ExchangeBreadthIndex as
        /// ExchangeDBIndex.
        /// </summary>
        public ExchangeWatcher(TheEdge.MainWindow mainWindow)
        {
            setDataSource (new ExchangeFeedClient (mainWindow));
            setState (new System.Collections.Generic.List<ExchangeInfo> ());

            // The list keeps the order of Constants.SupportedExchanges, so GetFirstExchange
            // returns the first supported exchange.
            foreach (var item in Constants.SupportedExchanges)
            {
                getState ().Add(new ExchangeInfo { DisplayName = item.DisplayName, SymbolTicker = item.SymbolTicker, ExchangeDBIndex = item.ExchangeBreadthIndex });
            }
        }

        internal void CheckVersion()
         => GetDataSource().CheckVersion();

        /// <summary>
        /// Returns as soon as the workers are started, not when they finish. With four exchanges,
        /// for example, this starts 4 × 3 = 12 workers that may run at the same time.
        /// </summary>
        internal void LoadExchanges()
        {
            foreach (var exchange in getState())
            {
                this.StartExchangeWork(exchange);
            }
        }

        /// <summary>
        /// First() throws InvalidOperationException when the list is empty, which happens if no
        /// supported exchanges were configured.
        /// </summary>
        internal ExchangeInfo GetFirstExchange() => getState().First();

        /// <summary>
        /// Returns the live list instance, so callers that add or remove items change the state
        /// this class works from.
        /// </summary>
        internal List<ExchangeInfo> GetExchanges() => getState();

        internal string LookupDatabaseValue(TheEdge.Helpers.Enums.Databases db, string inputA, string inputB)
         => GetDataSource().DownloadText(db, inputA, inputB);

        /// <summary>
        /// Three fresh workers are created on each call and kept in no field, so a second call for
        /// the same exchange starts three more without waiting. All three receive the same
        /// ExchangeInfo, which means their sync calls may touch that object concurrently.
        /// </summary>
        public void StartExchangeWork(ExchangeInfo exchange)
        {
            var task = new System.ComponentModel.BackgroundWorker();
            task.DoWork += new System.ComponentModel.DoWorkEventHandler(updateDailyDataFor_Async);
            task.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(updateDailyDataFor_Completed);
            task.RunWorkerAsync(exchange);

            var landscapeTask = new System.ComponentModel.BackgroundWorker();
            landscapeTask.DoWork += new System.ComponentModel.DoWorkEventHandler(updateLandscapeChartData_Async);
            landscapeTask.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(updateLandscapeChartData_Completed);
            landscapeTask.RunWorkerAsync(exchange);

            var tasBoxesTask = new System.ComponentModel.BackgroundWorker();
            tasBoxesTask.DoWork += new System.ComponentModel.DoWorkEventHandler(updateDailyTASBoxesFor_Async);
            tasBoxesTask.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(updateDailyTASBoxesFor_Completed);
            tasBoxesTask.RunWorkerAsync(exchange);

        }

        /// <summary>
        /// Runs on a thread-pool thread. The argument is the ExchangeInfo passed to RunWorkerAsync
        /// in StartExchangeWork. SyncExchangeInfo runs before SyncPriceChart in this one worker.
        /// Setting e.Result hands the exchange to updateDailyDataFor_Completed, and any exception
        /// thrown here arrives there as e.Error instead.
        /// </summary>
        private void updateDailyDataFor_Async(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ExchangeInfo exchange = e.Argument as ExchangeInfo;
            this.GetDataSource().SyncExchangeInfo(exchange);
            this.GetDataSource().SyncPriceChart(exchange);
            e.Result = exchange;
        }

        /// <summary>
        /// Does only the short-timeframe sync, so it can finish before or after the other two
        /// workers for the same exchange.
        /// </summary>
        private void updateLandscapeChartData_Async(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ExchangeInfo exchange = e.Argument as ExchangeInfo;
            this.GetDataSource().SyncExchangeInfoShortTF(exchange);
            e.Result = exchange;
        }

        /// <summary>
        /// ViewBreadth.BreadthChartTimeframe is read when this worker runs, not when it was
        /// started, so a change made in between is the value that gets used.
        /// </summary>
        private void updateDailyTASBoxesFor_Async(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ExchangeInfo exchange = e.Argument as ExchangeInfo;
            this.GetDataSource().SyncBreadthChart(exchange, TheEdge.Views.ViewBreadth.BreadthChartTimeframe);
            e.Result = exchange;
        }

        /// <summary>
        /// BackgroundWorker raises this event through the synchronization context captured by
        /// RunWorkerAsync, so when work starts from the UI thread these Notify calls run there. The
        /// early return matters because reading e.Result when Error is set throws, and a failed
        /// sync leaves every view of this exchange without a Notify from this handler.
        /// </summary>
        private void updateDailyDataFor_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SessionLog.Instance().WriteLine(e.Error.ToString());
                return;
            }

            // Notify is called on each nested object one by one, from the exchange down through
            // its cells, its boxes for each timeframe, the daily price chart and the aggregated
            // breadth. Any nested object not listed here gets no Notify call from this worker.
            ExchangeInfo exchange = (ExchangeInfo)e.Result;
            exchange.Notify();
            exchange.LandscapeChart.Notify();
            exchange.CurrentDailyBar.Notify();
            exchange.Cells.Notify();
            exchange.Cells.WeeklyCell.Notify();
            exchange.Cells.DailyCell.Notify();
            exchange.Cells.Min240Cell.Notify();
            exchange.Cells.Min60Cell.Notify();
            exchange.CurrentBoxes.Notify();
            exchange.CurrentBoxes.M5.Notify();
            exchange.CurrentBoxes.M30.Notify();
            exchange.CurrentBoxes.M60.Notify();
            exchange.CurrentBoxes.M240.Notify();
            exchange.CurrentBoxes.D.Notify();
            exchange.CurrentBoxes.W.Notify();
            exchange.PriceChart.D.Notify();
            exchange.Breadth.BreadthAggregated.BreadthW.Notify();
            exchange.Breadth.BreadthAggregated.BreadthD.Notify();
            exchange.Breadth.BreadthAggregated.Breadth240.Notify();
            exchange.Breadth.BreadthAggregated.Breadth60.Notify();
        }

        /// <summary>
        /// Same error handling as the daily handler: the failure is logged and no Notify is sent.
        /// </summary>
        private void updateLandscapeChartData_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SessionLog.Instance().WriteLine(e.Error.ToString());
                return;
            }

            // Covers the breadth objects and the 30 and 5 aggregated breadth entries, which the
            // daily handler does not notify.
            ExchangeInfo exchange = (ExchangeInfo)e.Result;
            exchange.Notify();
            exchange.Breadth.Notify();
            exchange.Breadth.BreadthAggregated.Notify();
            exchange.Breadth.BreadthAggregated.Breadth30.Notify();
            exchange.Breadth.BreadthAggregated.Breadth5.Notify();
        }

        /// <summary>
        /// Same error handling: a failed breadth sync is only logged.
        /// </summary>
        private void updateDailyTASBoxesFor_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SessionLog.Instance().WriteLine(e.Error.ToString());
                return;
            }

            // Notifies the breadth chart and its M5 series along with the exchange and its breadth
            // object. The exchange itself may get Notify up to three times per load, once from
            // each completed worker.
            ExchangeInfo exchange = (ExchangeInfo)e.Result;
            exchange.Notify();
            exchange.Breadth.Notify();
            exchange.Breadth.BreadthChart.Notify();
            exchange.Breadth.BreadthChart.M5.Notify();
        }
    }
}
