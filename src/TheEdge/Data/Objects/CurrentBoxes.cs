using System;
using TheEdge.Data.Inheritance;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    public class CurrentBoxes : IObservable
    {
        #region M5
        /// <summary>
        /// gets or sets the value for the current M5 box
        /// </summary>
        /// <returns>
        /// <see cref="TASBox"/>
        /// </returns>
        public TASBox M5 { get; set; }
        #endregion

        #region M30
        public TASBox M30 { get; set; }
        #endregion

        #region M60
        public TASBox M60 { get; set; }
        #endregion

        #region M240
        /// <summary>
        /// gets or sets the M240 box
        /// </summary>
        /// <returns>
        /// <see cref="TASBox"/>
        /// </returns>
        public TASBox M240 { get; set; }
        #endregion

        #region D
        /// <summary>
        /// gets or sets the D box value
        /// </summary>
        /// <returns>
        /// <see cref="TASBox"/>
        /// </returns>
        public TASBox D { get; set; }
        #endregion

        #region W
        /// <summary>
        ///  gets or sets the value for the current W box
        /// </summary>
        /// <returns>
        /// <see cref="TASBox"/>
        /// </returns>
        public TASBox W { get; set; }
        #endregion

        #region CurrentBoxes
        public CurrentBoxes()
        {
            M5 = new TASBox();
            M30 = new TASBox();
            M60 = new TASBox();
            M240 = new TASBox();
            D = new TASBox();
            W = new TASBox();
        }
        #endregion

        #region CurrentBoxes
        public CurrentBoxes(TASBox m5, TASBox m30, TASBox m60, TASBox m240, TASBox d, TASBox w)
        {
            M5 = m5;
            M30 = m30;
            M60 = m60;
            M240 = m240;
            D = d;
            W = w;
        }
        #endregion

        #region Copy Data
        /// <summary>
        /// This method is used to copy the data of every box from another instance of this class
        /// </summary>
        /// <param name="copyFrom"> The object that you would like to copy from</param>
        public void CopyData(CurrentBoxes copyFrom)
        {
            M5.CopyData(copyFrom.M5);
            M30.CopyData(copyFrom.M30);
            M60.CopyData(copyFrom.M60);
            M240.CopyData(copyFrom.M240);
            D.CopyData(copyFrom.D);
            W.CopyData(copyFrom.W);
        }
        #endregion
    }
}
