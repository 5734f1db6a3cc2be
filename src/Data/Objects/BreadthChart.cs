/*
 * Holds breadth chart series for six timeframes, each as a date-ordered list of entries.
 * BreadthChart only creates and exposes one BreadthChartData per timeframe. Data enters a series
 * through CopyData or the list constructor; both sort by date and then run SmoothPrices, which
 * rewrites outlying prices. CopyData also keeps at most MaxBreadthChartEntries of the newest
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Helpers;

namespace TheEdge.Data.Objects
{
    public class BreadthChart : IObservable
    {
        public BreadthChartData W
        {
            get
            {
                return weekly;
            }
            set
            {
                weekly = value;
            }
        }

        public BreadthChartData D
        {
            get
            {
                return daily;
            }
            set
            {
                daily = value;
            }
        }

        public BreadthChartData M240
        {
            get
            {
                return m240;
            }
            set
            {
                m240 = value;
            }
        }

        public BreadthChartData M60
        {
            get
            {
                return m60;
            }
            set
            {
                m60 = value;
            }
        }

        public BreadthChartData M30
        {
            get
            {
                return m30;
            }
            set
            {
                m30 = value;
            }
        }

        public BreadthChartData M5
        {
            get
            {
                return m5;
            }
            set
            {
                m5 = value;
            }
        }

        /// <summary>
        /// Every series starts empty rather than null, so callers can use CopyData on any of them
        /// straight away.
        /// </summary>
        public BreadthChart()
        {
            W = new BreadthChartData();
            D = new BreadthChartData();
            M240 = new BreadthChartData();
            M60 = new BreadthChartData();
            M30 = new BreadthChartData();
            M5 = new BreadthChartData();
        }

        private BreadthChartData weekly;
        private BreadthChartData daily;
        private BreadthChartData m240;
        private BreadthChartData m60;
        private BreadthChartData m30;
        private BreadthChartData m5;
    }

    public class BreadthChartData : IObservable
    {

        public List<BreadthChartEntry> Data
        {
            get
            {
                return entries;
            }
            set
            {
                entries = value;
            }
        }

        private List<BreadthChartEntry> entries;

        public BreadthChartData()
        {
            this.Data = new List<BreadthChartEntry>();
        }

        /// <summary>
        /// OrderBy builds a new sorted list, but the entries themselves are shared, so smoothing
        /// changes the caller's entry objects.
        /// </summary>
        public BreadthChartData(List<BreadthChartEntry> data)
        {
            this.Data = data.OrderBy(d => d.Date).ToList();
            SmoothPrices();
        }

        /// <summary>
        /// The list is cleared and refilled in place, so any reference to Data stays valid. OrderBy
        /// is stable, so entries with equal dates keep their relative order.
        /// </summary>
        public void CopyData(BreadthChartData data)
        {
            if (data.Data.Count > Constants.ChartSettings.MaxBreadthChartEntries)
            {
                var temp = new BreadthChartEntry[Constants.ChartSettings.MaxBreadthChartEntries];
                List<BreadthChartEntry> dataTemp = data.Data.OrderBy(d => d.Date).ToList();
                // Copies from the tail of the ascending list, so the newest entries remain; for
                // example, 10 entries with a limit of 8 copies indices 2 to 9.
                dataTemp.CopyTo(dataTemp.Count - Constants.ChartSettings.MaxBreadthChartEntries, temp, 0,
                    Constants.ChartSettings.MaxBreadthChartEntries);
                Data.Clear();
                Data.AddRange(temp);
            }
            else
            {
                Data.Clear();
                Data.AddRange(data.Data.OrderBy(d => d.Date).ToList());
            }
            SmoothPrices();
        }
        /// <summary>
        /// Starts at the second entry and compares each price with the already-smoothed previous
        /// one, so a replacement carries forward; for example, prices 10, 0, 25 become 10, 10, 10.
        /// </summary>
        private void SmoothPrices()
        {
            for (int i = 1; i < Data.Count; i++)
            {
                if (Data[i].Price == 0)
                {
                    Data[i].Price = Data[i - 1].Price;
                    continue;
                }
                // The comparison is strict, so a price of exactly double, such as 10 then 20, is
                // kept.
                if (Data[i - 1].Price * 2 < Data[i].Price)
                {
                    Data[i].Price = Data[i - 1].Price;
                }
            }
        }
    }

    /// <summary>
    /// One point of the breadth chart: the date, the exchange's price and the breadth values that the graphs draw.
    /// </summary>
    public class BreadthChartEntry : IObservable
    {
        public DateTime Date { get; set; }
        /// <summary>
        /// SmoothPrices in any BreadthChartData holding this entry may overwrite this value.
        /// </summary>
        public double Price { get; set; }
        public double Advancing { get; set; }
        public double Declining { get; set; }
        public double Unchanged { get; set; }
        public double NewLows { get; set; }
        public double Volume { get; set; }
    }
}
