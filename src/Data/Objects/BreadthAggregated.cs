/*
 * Holds the breadth counts of an exchange. BreadthCurrent keeps five counts for one timeframe and
 * works out each share from their sum every time a share is read. BreadthAggregated groups six of
 * them, one per timeframe, and copies them in two groups: the long timeframes (W, D, 240, 60) and
 * the short ones (30, 5). Each group can therefore be refreshed without touching the other. The
 * copies write values into the instances already held instead of replacing them, so any object
 * that holds one of those instances sees the new counts.
 */
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    /// <summary>
    /// The breadth of an exchange on each timeframe.
    /// </summary>
    public class BreadthAggregated : IObservable
    {
        public BreadthCurrent BreadthW { get; set; }
        public BreadthCurrent BreadthD { get; set; }
        public BreadthCurrent Breadth240 { get; set; }
        public BreadthCurrent Breadth60 { get; set; }
        public BreadthCurrent Breadth30 { get; set; }
        public BreadthCurrent Breadth5 { get; set; }

        /// <summary>
        /// All six are created here so that CopyDataLongTF and CopyDataShortTF on a new instance
        /// never meet a null timeframe.
        /// </summary>
        public BreadthAggregated()
        {
            BreadthW = new BreadthCurrent();
            BreadthD = new BreadthCurrent();
            Breadth240 = new BreadthCurrent();
            Breadth60 = new BreadthCurrent();
            Breadth30 = new BreadthCurrent();
            Breadth5 = new BreadthCurrent();
        }

        /// <summary>
        /// Copies the long timeframes (W, D, 240, 60) from another instance.
        /// </summary>
        public void CopyDataLongTF(BreadthAggregated copyFrom)
        {
            BreadthW.CopyData(copyFrom.BreadthW);
            BreadthD.CopyData(copyFrom.BreadthD);
            Breadth240.CopyData(copyFrom.Breadth240);
            Breadth60.CopyData(copyFrom.Breadth60);
        }

        /// <summary>
        /// Copies the short timeframes (30, 5) from another instance.
        /// </summary>
        public void CopyDataShortTF(BreadthAggregated copyFrom)
        {
            Breadth30.CopyData(copyFrom.Breadth30);
            Breadth5.CopyData(copyFrom.Breadth5);
        }
    }

    /// <summary>
    /// How many symbols of an exchange stand where against their TAS box on one timeframe, and the share of each.
    /// </summary>
    public class BreadthCurrent : IObservable
    {
        public int NewBoxAbove { get; set; }
        public int Above { get; set; }
        public int Inside { get; set; }
        public int Below { get; set; }
        public int NewBoxBelow { get; set; }

        public double NewBoxAbovePercent { get { return Percent(NewBoxAbove); } }
        public double AbovePercent { get { return Percent(Above); } }
        public double InsidePercent { get { return Percent(Inside); } }
        public double BelowPercent { get { return Percent(Below); } }
        public double NewBoxBelowPercent { get { return Percent(NewBoxBelow); } }

        public BreadthCurrent()
        {
        }

        /// <summary>
        /// A null count is stored as 0. For example, (1, 2, 3, 4, null) stores NewBoxBelow as 0.
        /// </summary>
        public BreadthCurrent(int? newBoxAbove, int? above, int? inside, int? below, int? newBoxBelow)
        {
            NewBoxAbove = newBoxAbove.GetValueOrDefault();
            Above = above.GetValueOrDefault();
            Inside = inside.GetValueOrDefault();
            Below = below.GetValueOrDefault();
            NewBoxBelow = newBoxBelow.GetValueOrDefault();
        }

        /// <summary>
        /// copyFrom must not be null. Only the five counts are copied, because the shares are
        /// derived from them.
        /// </summary>
        public void CopyData(BreadthCurrent copyFrom)
        {
            NewBoxAbove = copyFrom.NewBoxAbove;
            Above = copyFrom.Above;
            Inside = copyFrom.Inside;
            Below = copyFrom.Below;
            NewBoxBelow = copyFrom.NewBoxBelow;
        }

        /// <summary>
        /// The share of a count in the sum of all five counts, in percent, rounded to two decimals.
        /// For the counts 1, 2, 3, 4 and 0 the total is 10, so Above (2) gives 2 * 100 / 10 = 20.
        /// One count of three gives 33.33. A total of 0 gives 0 instead of dividing by zero.
        /// </summary>
        private double Percent(int count)
        {
            int total = NewBoxAbove + Above + Inside + Below + NewBoxBelow;
            return total == 0 ? 0 : System.Math.Round(count * 100d / total, 2);
        }
    }
}
