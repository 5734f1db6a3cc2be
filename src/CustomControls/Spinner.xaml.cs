/*
 * Drives a loading overlay: ShowSpinner resets the bar to zero and shows the border, and
 * HideSpinner fills the bar to 100 and hides the border again.
 */
using System.Windows;
using System.Windows.Controls;
using TheEdge.Windows;

namespace TheEdge.CustomControls
{
    /// <summary>
    /// Interaction logic for Spinner.xaml
    /// </summary>
    public partial class Spinner : UserControl
    {
        public Spinner()
        {
            this.InitializeComponent();
        }

        public void HideSpinner()
        {
            LoadingBar.Value = 100;
            // Hidden rather than Collapsed keeps the border's layout space, so nearby content does
            // not shift.
            SpinnerBorder.Visibility = Visibility.Hidden;
        }

        public void ShowSpinner()
        {
            LoadingBar.Value = 0.0;
            SpinnerBorder.Visibility = Visibility.Visible;
        }
    }
}
