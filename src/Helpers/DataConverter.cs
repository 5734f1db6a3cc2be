using System;
using App.Logging;
using TheEdge.Data.Objects;

namespace TheEdge.Helpers
{
    /// <summary>
    /// Turns the ';'-separated rows of the server's answers into the program's objects (README: the wire format).
    /// </summary>
    internal static class DataConverter
    {
        internal const string DicBreadthChartData = "BreadthChartData";
        internal const string DicFibonacciChart = "FibonacciChart";

        /// <summary>
        /// Main info row: symbol; title; price; open; high; low; close; for W, D, 240 and 60 each the box
        /// (top; centre; bottom), position, bars, previous box length, previous trend, previous bar position;
        /// the M30 and M5 boxes (top; poc; bottom); for W, D, 240 and 60 each the breadth (see ParseBreadth).
        /// A row that doesn't parse gives null.
        /// </summary>
        internal static object ParseOutMainInfoValuesToObj(string row)
        {
            // row must not be null.
            string[] v = row.Split(';');
            // The last breadth block covers fields 60 to 64, so at least 65 fields are needed.
            // Extra fields are ignored.
            if (v.Length < 65)
                return null;

            // Values are parsed as float and only widened to double afterwards, so they carry
            // float precision (about seven significant digits).
            float? price = ValueParser.ParseNullableFloat(v[2]);
            var boxes = new IndicatorTASBoxes[4];
            var cells = new CellInfo[4];
            for (int i = 0; i < 4; i++)
            {
                // Each of W, D, 240 and 60 takes eight fields: 7, 15, 23 and 31 onwards. Within a
                // block, f+3 is the position, f+4 the bars and f+5 to f+7 the previous values.
                int f = 7 + 8 * i;
                boxes[i] = new IndicatorTASBoxes(ValueParser.ParseNullableFloat(v[f]), ValueParser.ParseNullableFloat(v[f + 1]), ValueParser.ParseNullableFloat(v[f + 2]), v[f + 3]);
                cells[i] = new CellInfo(boxes[i].Top, boxes[i].Ctr, boxes[i].Bot, ValueParser.ParseNullableInt(v[f + 4]), v[f + 3], price,
                    ValueParser.ParseNullableInt(v[f + 5]), ValueParser.ParseNullableInt(v[f + 6]), ValueParser.ParseNullableInt(v[f + 7]));
            }

            var exchange = new ExchangeInfo { SymbolTicker = v[0], Title = v[1] };
            exchange.LandscapeChart = new LandscapeChart(boxes[0], boxes[1], boxes[2], boxes[3], price);
            exchange.CurrentDailyBar = new CurrentDayBar(ValueParser.ParseNullableFloat(v[3]), ValueParser.ParseNullableFloat(v[4]), ValueParser.ParseNullableFloat(v[5]), ValueParser.ParseNullableFloat(v[6]));
            exchange.Cells = new ExchangeProfileCells(cells[0], cells[1], cells[2], cells[3]);
            // These are given shortest timeframe first: M5 at 42, M30 at 39, then 60, 240, D and W
            // at 31, 23, 15 and 7.
            exchange.CurrentBoxes = new CurrentBoxes(ParseBox(v, 42), ParseBox(v, 39), ParseBox(v, 31), ParseBox(v, 23), ParseBox(v, 15), ParseBox(v, 7));
            // Breadth blocks are five fields each, starting at 45, 50, 55 and 60.
            exchange.Breadth.BreadthAggregated.BreadthW = ParseBreadth(v, 45);
            exchange.Breadth.BreadthAggregated.BreadthD = ParseBreadth(v, 50);
            exchange.Breadth.BreadthAggregated.Breadth240 = ParseBreadth(v, 55);
            exchange.Breadth.BreadthAggregated.Breadth60 = ParseBreadth(v, 60);
            return exchange;
        }

        /// <summary>
        /// Short timeframe row: symbol; title; the breadth on 30 and on 5 (see ParseBreadth). A row that doesn't parse gives null.
        /// </summary>
        internal static object ParseOutBreadthValuesShortTFToObj(string row)
        {
            string[] v = row.Split(';');
            // The shortest valid row is 2 + 5 + 5 = 12 fields.
            if (v.Length < 12)
                return null;

            var exchange = new ExchangeInfo { SymbolTicker = v[0], Title = v[1] };
            exchange.Breadth.BreadthAggregated.Breadth30 = ParseBreadth(v, 2);
            exchange.Breadth.BreadthAggregated.Breadth5 = ParseBreadth(v, 7);
            return exchange;
        }

        /// <summary>
        /// Breadth chart row: symbol; date; price; advancing; declining; unchanged; new lows; volume.
        /// </summary>
        internal static BreadthChartEntry ParseOutBreadthChartEntry(string row)
        {
            string[] v = row.Split(';');
            // A short row or a date that does not parse gives null. Any other field that does not
            // parse becomes 0, so it cannot be told apart from a real zero.
            DateTime? date = v.Length < 8 ? null : ValueParser.ParseNullableDate(v[1]);
            if (!date.HasValue)
                return null;

            return new BreadthChartEntry
            {
                Date = date.Value,
                Price = ValueParser.ParseNullableFloat(v[2]).GetValueOrDefault(),
                Advancing = ValueParser.ParseNullableFloat(v[3]).GetValueOrDefault(),
                Declining = ValueParser.ParseNullableFloat(v[4]).GetValueOrDefault(),
                Unchanged = ValueParser.ParseNullableFloat(v[5]).GetValueOrDefault(),
                NewLows = ValueParser.ParseNullableFloat(v[6]).GetValueOrDefault(),
                Volume = ValueParser.ParseNullableFloat(v[7]).GetValueOrDefault()
            };
        }

        /// <summary>
        /// Price bar row: symbol; date; open; high; low; close; box top; box centre; box bottom.
        /// </summary>
        internal static PriceChartEntry ParseOutPriceBar(string row)
        {
            string[] v = row.Split(';');
            // As with breadth rows, the row needs 9 fields and a valid date. The prices default to
            // 0 when they do not parse.
            DateTime? date = v.Length < 9 ? null : ValueParser.ParseNullableDate(v[1]);
            if (!date.HasValue)
                return null;

            var bar = new PriceChartEntry(ValueParser.ParseNullableFloat(v[2]).GetValueOrDefault(), ValueParser.ParseNullableFloat(v[3]).GetValueOrDefault(),
                ValueParser.ParseNullableFloat(v[4]).GetValueOrDefault(), ValueParser.ParseNullableFloat(v[5]).GetValueOrDefault(), date.Value);
            // Uses the three-argument form, so NewBoxAppearing is not set from a position field.
            bar.AddIndicator(new IndicatorTASBoxes(ValueParser.ParseNullableFloat(v[6]), ValueParser.ParseNullableFloat(v[7]), ValueParser.ParseNullableFloat(v[8])));
            return bar;
        }

        /// <summary>
        /// Five counts from the first field on: new box above; above; inside; below; new box below.
        /// </summary>
        private static BreadthCurrent ParseBreadth(string[] v, int first)
        {
            // Does no bounds check: the caller must make sure v has at least first + 5 fields.
            return new BreadthCurrent(ValueParser.ParseNullableInt(v[first]), ValueParser.ParseNullableInt(v[first + 1]), ValueParser.ParseNullableInt(v[first + 2]),
                ValueParser.ParseNullableInt(v[first + 3]), ValueParser.ParseNullableInt(v[first + 4]));
        }

        private static TASBox ParseBox(string[] v, int first)
        {
            return new TASBox(ValueParser.ParseNullableFloat(v[first]), ValueParser.ParseNullableFloat(v[first + 1]), ValueParser.ParseNullableFloat(v[first + 2]));
        }

        /// <summary>
        /// What ExchangeInfo keeps its title, boxes, price chart, breadth and cells in.
        /// </summary>
        internal sealed class ExchangeData
        {
            internal string Title;
            internal CurrentBoxes Boxes;
            internal PriceChart Prices;
            internal Breadth BreadthValues;
            internal ExchangeProfileCells ProfileCells;
        }
    }
}
