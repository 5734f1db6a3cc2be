/*
 * Uses xUnit to check breadth handling. BreadthChartData.CopyData is expected to keep the newest
 * 400 entries in ascending date order and to smooth bad prices. BreadthAggregated's two copy
 * methods must each touch only their own timeframes. The tests also check BreadthCurrent's shares
 * and DataConverter's parsing of breadth chart rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using Xunit;

namespace TheEdge.Tests
{
    public class BreadthTests
    {
        [Fact]
        public void CopyDataKeepsTheNewest400InDateOrder()
        {
            var start = new DateTime(2026, 1, 1);
            // Days 449 down to 0 go in newest first. Keeping the newest 400 drops days 0 to 49, so
            // the result should run from day 50 to day 449, and the last assert checks that it is
            // in ascending order.
            var source = new BreadthChartData { Data = Enumerable.Range(0, 450).Reverse().Select(i => new BreadthChartEntry { Date = start.AddDays(i), Price = 10 }).ToList() };
            var target = new BreadthChartData();

            target.CopyData(source);

            Assert.Equal(400, target.Data.Count);
            Assert.Equal(start.AddDays(50), target.Data.First().Date);
            Assert.Equal(start.AddDays(449), target.Data.Last().Date);
            Assert.Equal(target.Data.OrderBy(d => d.Date).Select(d => d.Date), target.Data.Select(d => d.Date));
        }

        [Fact]
        public void CopyDataSmoothsZeroAndDoubledPrices()
        {
            var start = new DateTime(2026, 1, 1);
            var prices = new double[] { 10, 0, 25, 19 };
            var target = new BreadthChartData();

            // The prices by day are 10, 0, 25 and 19. The 0, and the 25 (more than twice the kept
            // 10), are expected to take the last kept price of 10, while 19 (less than twice 10)
            // stays.
            target.CopyData(new BreadthChartData { Data = prices.Select((p, i) => new BreadthChartEntry { Date = start.AddDays(i), Price = p }).ToList() });

            Assert.Equal(new double[] { 10, 10, 10, 19 }, target.Data.Select(d => d.Price));
        }

        [Fact]
        public void CopyDataShortTFCopiesOnly30And5()
        {
            var source = new BreadthAggregated();
            source.Breadth30 = new BreadthCurrent(1, 2, 3, 4, 5);
            source.Breadth5 = new BreadthCurrent(5, 4, 3, 2, 1);
            source.BreadthW = new BreadthCurrent(9, 9, 9, 9, 9);
            var target = new BreadthAggregated();

            // The target's BreadthW is never copied into, so it keeps the zero counts its
            // constructor gave it.
            target.CopyDataShortTF(source);

            Assert.Equal(3, target.Breadth30.Inside);
            Assert.Equal(5, target.Breadth5.NewBoxAbove);
            Assert.Equal(0, target.BreadthW.Inside);
        }

        [Fact]
        public void CopyDataLongTFCopiesOnlyW_D_240And60()
        {
            var source = new BreadthAggregated();
            source.BreadthW = new BreadthCurrent(1, 0, 0, 0, 0);
            source.BreadthD = new BreadthCurrent(0, 1, 0, 0, 0);
            source.Breadth240 = new BreadthCurrent(0, 0, 1, 0, 0);
            source.Breadth60 = new BreadthCurrent(0, 0, 0, 1, 0);
            source.Breadth5 = new BreadthCurrent(9, 9, 9, 9, 9);
            var target = new BreadthAggregated();

            target.CopyDataLongTF(source);

            // Each long timeframe carries its 1 in a different field, so a swapped copy would
            // show. Breadth5 stays 0 because the short timeframes are not copied.
            Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { target.BreadthW.NewBoxAbove, target.BreadthD.Above, target.Breadth240.Inside, target.Breadth60.Below, target.Breadth5.Inside });
        }

        [Fact]
        public void PercentsAreSharesOfAllFiveCounts()
        {
            // The null count becomes 0, so the total is 10 and each count times 100 divided by 10
            // gives its share. An instance whose counts are all zero gives 0.
            var breadth = new BreadthCurrent(1, 2, 3, 4, null);

            Assert.Equal(new[] { 10d, 20d, 30d, 40d, 0d }, new[] { breadth.NewBoxAbovePercent, breadth.AbovePercent, breadth.InsidePercent, breadth.BelowPercent, breadth.NewBoxBelowPercent });
            Assert.Equal(0d, new BreadthCurrent().AbovePercent);
        }

        [Fact]
        public void BreadthChartRowsParseOrGiveNull()
        {
            var entry = DataConverter.ParseOutBreadthChartEntry("XNYS;2026-12-10 15:30;101.5;55;30;15;2;12000");

            Assert.Equal(new DateTime(2026, 12, 10, 15, 30, 0), entry.Date);
            Assert.Equal(new[] { 101.5, 55, 30, 15, 2, 12000 }, new[] { entry.Price, entry.Advancing, entry.Declining, entry.Unchanged, entry.NewLows, entry.Volume });
            // An empty row splits into a single field, fewer than the eight needed, so it gives
            // null. The next row has eight fields but a date that doesn't parse, so it gives null
            // too.
            Assert.Null(DataConverter.ParseOutBreadthChartEntry(""));
            Assert.Null(DataConverter.ParseOutBreadthChartEntry("XNYS;not a date;1;2;3;4;5;6"));
        }
    }
}
