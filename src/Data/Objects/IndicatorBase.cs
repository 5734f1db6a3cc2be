/*
 * Base for a chart indicator. It pairs a TAIndicators value with a landscape-tab label, and the
 * label's text serves as the indicator's display string.
 */
using System.Windows.Controls;
using TheEdge.CustomControls;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using TheEdge.Views;
using TheEdge.Data.Inheritance;
using TheEdge.Data.Inheritance.Interfaces;
namespace TheEdge.Data.Objects
{ 
    public class IndicatorBase
    {
		private TAIndicators mTitle;
        private TabChartLandscape.IndicatorLabel mTitleLabel;
        /// <summary>
        /// These are nullable, so null stays distinct from 0 or false.
        /// </summary>
        internal double? bottom;
        internal bool? newBoxAppearing;

        public IndicatorBase(string titleString, TAIndicators title)
        {
            TitleString = titleString; 
            Title = title;
        }

        /// <summary>
        /// Reads and writes go straight to mTitleLabel.Text instead of to a backing field.
        /// </summary>
        public string TitleString
        {
            get
            {
                return mTitleLabel.Text;
            }
            set
            {
                mTitleLabel.Text = value; 
            }
        }

		public TAIndicators Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle = value;
			}
		}
    }
}
