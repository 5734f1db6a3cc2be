/*
 * Holds four CellInfo slots, one each for weekly, daily, 240-minute and 60-minute cells, and fills
 * them from another instance slot by slot.
 */
using System;
using TheEdge.CustomControls;
using TheEdge.Data.Inheritance;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public partial class ExchangeProfileCells : IObservable
    {
        public CellInfo WeeklyCell { get; set; }
        public CellInfo DailyCell { get; set; }
        public CellInfo Min240Cell { get; set; }
        public CellInfo Min60Cell { get; set; }

        /// <summary>
        /// Gives each slot its own new CellInfo, so CopyData can be called at once without hitting
        /// a null slot.
        /// </summary>
        public ExchangeProfileCells()
        {
            this.WeeklyCell = new CellInfo();
            this.DailyCell = new CellInfo();
            this.Min240Cell = new CellInfo();
            this.Min60Cell = new CellInfo();
        }
        /// <summary>
        /// Keeps the given references as they are, so a null argument leaves that slot null and a
        /// later CopyData on this instance throws.
        /// </summary>
        public ExchangeProfileCells(CellInfo weeklyCell, CellInfo dailyCell, CellInfo min240Cell, CellInfo min60Cell)
        {
            this.WeeklyCell = weeklyCell;
            this.DailyCell = dailyCell;
            this.Min240Cell = min240Cell;
            this.Min60Cell = min60Cell;
        }

        /// <summary>
        /// Copies into the existing CellInfo objects instead of swapping references, so code
        /// already holding these cells keeps the same objects.
        /// </summary>
        public void CopyData(ExchangeProfileCells cells)
        {
            this.WeeklyCell.CopyData(cells.WeeklyCell);
            this.DailyCell.CopyData(cells.DailyCell);
            this.Min240Cell.CopyData(cells.Min240Cell);
            this.Min60Cell.CopyData(cells.Min60Cell);
        }
    }
}
