using System;
using System.Linq;
using TheEdge.CustomControls;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    ///<summary>
    /// A technical analysis charting construct that displays a zone that price has traded through on a TF
    /// </summary>
    public class TASBox : IObservable
    {
        /// <summary>
        /// The number representing the highest price of the datapoint the TASBox represents
        /// </summary>
        public double? Top { get; set; }

        /// <summary>
        /// The number representing the 'point of control' of the datapoint the TASBox represents
        /// </summary>
        public double? PoC { get; set; }

        /// <summary>
        /// The number representing the lowest price of the datapoint the TASBox represents
        /// </summary>
        public double? Bot { get; set; }

        /// <summary>
        /// Leaves Top, PoC and Bot null until they are set.
        /// </summary>
        public TASBox() { }

        /// <summary>
        /// Constructor that initializes a TASbox with specified Top, PoC, and Bottom values
        /// </summary>
        public TASBox(double? top, double? poC, double? bot)
        {
            Top = top;
            PoC = poC;
            Bot = bot;
        }

        /// <summary>
        /// Copyies the data from another tas box and sets it to this tas box
        /// </summary>
        /// <param name="copyFrom">The tas box to be copied from</param>
        public void CopyData(TASBox copyFrom)
        {
            // copyFrom must not be null. All three values are overwritten, including with null.
            Top = copyFrom.Top;
            PoC = copyFrom.PoC;
            Bot = copyFrom.Bot;
        }
    }
}
