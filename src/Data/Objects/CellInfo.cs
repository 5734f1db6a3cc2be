/*
 * Holds one grid cell's box reading. The constructor stores the top, center, bottom, price and
 * trend values and lowercases the position text. It then derives a box classification, a flash
 * label, a previous-bar direction and an HTML details string from them. The order of these steps
 * matters: the classification reads Price, Top and Bottom, the bar count can be replaced after
 * classification, and the details text is built last. CopyData overwrites every stored value from
 * another cell without recomputing anything.
 */
using System;
using TheEdge.Helpers.Enums;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class CellInfo : IObservable
    {
        private BoxPositions boxValue;
        private double? top;
        private double? center;
        private double? bottom;
        private string position;
        private int? barCount;
        private float? price;
        private string flashInfo;
        private int? previousTrend;
        private string details;
        private BoxPositions? previousBarPosition;

        public BoxPositions BoxValue { get => boxValue; set => boxValue = value; }
        public string FlashInfo { get => flashInfo; set => flashInfo = value; }
        public double? Top { get => top; set => top = value; }
        public double? Center { get => center; set => center = value; }
        public double? Bottom { get => bottom; set => bottom = value; }
        public int? Bars { get => barCount; set => barCount = value; }
        public string Position { get => position; set => position = value; }
        public string Details { get => details; set => details = value; }
        public float? Price { get => price; set => price = value; }
        public int? PreviousTrend { get => previousTrend;  set => previousTrend = value; }
        public BoxPositions? PreviousBarPosition { get => previousBarPosition; set => previousBarPosition = value; }
        public CellInfo()
        {

        }
        /// <summary>
        /// prevBoxLength only replaces a zero bar count for the three new-box classifications.
        /// previousBarPosition is an integer code that PreviousLongTopPosition translates.
        /// </summary>
        public CellInfo(double? top, double? center, double? bottom, int? bars, string position, float? price, int? prevBoxLength, int? previousTrend, int? previousBarPosition)
        {
            Top = top;
            Center = center;
            Bottom = bottom;
            // Because the text is lowercased here, every later match on Position compares against
            // lowercase phrases.
            Position = position.ToLower();
            Bars = bars;
            Price = price;
            PreviousTrend = previousTrend;
            // The flash label uses the bar count as passed in, before the zero-count adjustments
            // below.
            FlashInfo = GetFlashInfo();
            // Must run after Top, Bottom and Price are set, since new-box positions are split by
            // the price.
            BoxValue = (BoxPositions)GetBoxValue(Position);
            PreviousBarPosition = PreviousLongTopPosition(previousBarPosition);
            // A neutral box with zero bars gets no count, so its details read "Neutral :  +1 day",
            // because a null int concatenates as empty text.
            if (BoxValue == BoxPositions.Neutral)
                if (bars == 0)
                {
                    Bars = null;
                }

            // A new box that reports zero bars takes the previous box's length; for example, bars
            // 0 and prevBoxLength 7 give Bars 7.
            if (BoxValue == BoxPositions.NewInside || BoxValue == BoxPositions.NewAbove || BoxValue == BoxPositions.NewBelow)
                if (bars == 0)
                {
                    Bars = prevBoxLength;
                }

            // Built last so that the details show the adjusted Bars.
            Details = GetDetails();
        }

        /// <summary>
        /// Maps the trend code -1, 0 and 1 to Short, Neutral and Long; any other value, including
        /// null, gives null.
        /// </summary>
        private BoxPositions? PreviousLongTopPosition(int? getValue)
        {
            switch (getValue)
            {
                case -1:
                    return BoxPositions.Short;
                case 0:
                    return BoxPositions.Neutral;
                case 1:
                    return BoxPositions.Long;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies the stored values field for field; derived members are taken as they are, not
        /// rebuilt from the new data.
        /// </summary>
        public void CopyData(CellInfo cell)
        {
            Top = cell.Top;
            Center = cell.Center;
            Bottom = cell.Bottom;
            Position = cell.Position;
            Bars = cell.Bars;
            Price = cell.Price;
            PreviousTrend = cell.PreviousTrend;
            FlashInfo = cell.FlashInfo;
            BoxValue = cell.BoxValue;
            PreviousBarPosition = cell.PreviousBarPosition;
            Details = cell.Details;
        }

        /// <summary>
        /// Builds an HTML snippet whose colour and label follow BoxValue and Bars. Top and LSTop
        /// switch to an orange wording when PreviousTrend is -1, and Bottom and LSBottom do so when
        /// it is 1. Any other classification gives an empty string.
        /// </summary>
        private string GetDetails()
        {
            switch (BoxValue)
            {
                case BoxPositions.Long:
                    return "<html><body><font color=\"#4892b2\"><b>Long : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.Short:
                    return "<html><body><font color=\"#cd0a0a\"><b>Short : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.NewAbove:
                    return "<html><body><font color=\"#4892b2\"><b>New Above Bar : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.NewBelow:
                    return "<html><body><font color=\"#cd0a0a\"><b>New Below Bar : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.NewInside:
                    return "<html><body><font color=\"#4892b2\"><b>Inside Bar : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.Top:
                    if (PreviousTrend == -1)
                        return "<html><body><font color=\"#ff9933\"><b>Neutralising : " + Bars + " +1 day</b></font></body></html>";
                    else
                        return "<html><body><font color=\"#cd0a0a\"><b>Top : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.Neutral:
                    return "<html><body><font color=\"#f7db0c\"><b>Neutral : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.Bottom:
                    if (PreviousTrend == 1)
                        return "<html><body><font color=\"#ff9933\"><b>Neutralising : " + Bars + " +1 day</b></font></body></html>";
                    else
                        return "<html><body><font color=\"#4892b2\"><b>Bottom : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.LSTop:
                    if (PreviousTrend == -1)
                        return "<html><body><font color=\"#ff9933\"><b>Waiting to break to upside : " + Bars + " +1 day</b></font></body></html>";
                    else
                        return "<html><body><font color=\"#cd0a0a\"><b>Long->Short : " + Bars + " +1 day</b></font></body></html>";
                case BoxPositions.LSBottom:
                    if (PreviousTrend == 1)
                        return "<html><body><font color=\"#ff9933\"><b>Waiting to break to downside : " + Bars + " +1 day</b></font></body></html>";
                    else
                        return "<html><body><font color=\"#4892b2\"><b>Short->Long : " + Bars + " +1 day</b></font></body></html>";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns a label only on the first bar of an "sl bottom" or "ls top" position; for
        /// example, bars 1 with "sl bottom" gives "SL Bottom". A null count or any other count
        /// gives an empty string.
        /// </summary>
        private string GetFlashInfo()
        {
            string lowered = Position.ToLower();

            if (lowered.Contains("sl bottom") && Bars == 1)
                return "SL Bottom";

            if (lowered.Contains("ls top") && Bars == 1)
                return "LS Top";

            return string.Empty;
        }

        /// <summary>
        /// The case order decides overlapping phrases. "new" wins over everything, "ls top" is
        /// checked before "top", and "sl bottom" before "bottom", so "ls top" maps to LSTop rather
        /// than Top. Text that matches none of them gives Neutral.
        /// </summary>
        private BoxPositions? GetBoxValue(string position)
        {
            if (position == null)
                return null;

            string lowered = position.ToLower();

            switch (lowered)
            {
                case var _ when lowered.Contains("new"):
                    // Price is widened to double for a lifted comparison. If Price, Top or Bottom
                    // is null, the comparisons are false and the result falls through to
                    // NewInside. For example, Price 105 with Top 100 gives NewAbove.
                    if ((double?)Price > Top)
                        return BoxPositions.NewAbove;
                    if ((double?)Price < Bottom)
                        return BoxPositions.NewBelow;
                    return BoxPositions.NewInside;

                case var _ when lowered.Contains("ls top"):
                    return BoxPositions.LSTop;

                case var _ when lowered.Contains("long"):
                    return BoxPositions.Long;

                case var _ when lowered.Contains("sl bottom"):
                    return BoxPositions.LSBottom;

                case var _ when lowered.Contains("short"):
                    return BoxPositions.Short;

                case var _ when lowered.Contains("bottom"):
                    return BoxPositions.Bottom;

                case var _ when lowered.Contains("top"):
                    return BoxPositions.Top;

                default:
                    return BoxPositions.Neutral;
            }
        }
    }
}
