using System;
using TheEdge.Data.Inheritance;
using TheEdge.Data.Inheritance.Interfaces;

namespace TheEdge.Data.Objects
{
    /// <summary>
    /// Holds one TASBox per timeframe.
    /// </summary>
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
        /// <summary>
        /// All six boxes are non-null after this constructor.
        /// </summary>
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
        /// <summary>
        /// The given boxes are stored by reference. CopyData later needs all six to be non-null on
        /// both sides.
        /// </summary>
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
            // Copies into the existing boxes, so references to them held elsewhere stay valid.
            M5.CopyData(copyFrom.M5);
            M30.CopyData(copyFrom.M30);
            M60.CopyData(copyFrom.M60);
            M240.CopyData(copyFrom.M240);
            D.CopyData(copyFrom.D);
            W.CopyData(copyFrom.W);
        }
        #endregion

        #region Strings
        /// <summary>
        /// Returns the string stored under the id (the last argument); the other arguments are ignored.
        /// </summary>
        internal static string DecodeString(int key, Type type, int id)
        {
            // Only id selects the string; key and type play no part. An unknown id returns null,
            // so callers must handle null before formatting or comparing the result. Several ids
            // share the same string.
            switch (id)
            {
                case 90378733:
                case 90378306:
                    return "GET";
                case 90378726:
                case 90378722:
                case 90378735:
                    return "ExchangeFeedClient";
                case 90378297:
                    return "The server answered 'try again' too many times";
                case 90379359:
                    // The server address is read from settings on every call, so a changed setting
                    // applies to the next request. The {0}, {1} and {2} placeholders are left for
                    // the caller to fill.
                    return Properties.Settings.Default.ServerAddress + "/login?user={0}&password={1}";
                case 90379503:
                    return Properties.Settings.Default.ServerAddress + "/data?db=2&source={0}&session={1}&key={2}&timeframe=";
                case 90379383:
                    return "TheEdge";
                case 90379804:
                    return "TheEdge";
                case 90379840:
                    return "UpdateWindow";
                case 90379825:
                    return "DataConverter";
                case 90379659:
                    return "Date";
                case 90379654:
                    return "Low";
                case 90378472:
                // These lowercase texts are the ones CellInfo.GetBoxValue and GetFlashInfo search
                // for.
                case 90378267:
                    return "sl bottom";
                case 90378263:
                    return "ls top";
                case 90378250:
                    return "Top after long {0}";
                case 90378494:
                    return "Top after short {0}";
                case 90378481:
                    return "Bottom {0}";
                case 90378456:
                    return "Neutral after long {0}";
                case 90378450:
                    return "Neutral after short {0}";
                // Several of these colours also appear, in lowercase, in CellInfo.GetDetails.
                case 90380055:
                case 90380265:
                    return "#1E1E1E";
                case 90380043:
                    return "#FF9933";
                case 90380284:
                case 90380246:
                    return "#CD0A0A";
                case 90380282:
                    return "#F7DB0C";
                case 90380272:
                    return "#DDDDDD";
                case 90380258:
                    return "#2D2D30";
                default:
                    return null;
            }
        }
        #endregion
    }
}
