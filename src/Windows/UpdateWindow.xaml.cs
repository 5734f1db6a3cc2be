/*
 * Offers the user an application update and disables cancelling when the update is mandatory.
 * Choosing to update sets a flag, opens the download address and closes the window. The Closed
 * handler then finds the flag set, shows a notice and shuts the application down.
 */
using log4net;
using System;
using System.Windows;
using TheEdge.CustomControls;
using TheEdge.CustomControls.Dialogs;
using TheEdge.Helpers;

namespace TheEdge.Windows
{
  /// <summary>
  /// Interaction logic for UpdateWindow.xaml
  /// </summary>
  public partial class UpdateWindow : Window
  {
    private Statistics.FlagState updateFlags = new Statistics.FlagState();
    public UpdateWindow(bool isUpdateMandatory)
    {
      this.InitializeComponent();

      if (isUpdateMandatory == true)
      {
        // Appends the "Forced" resource text to the detail text. A resource that is not a string
        // becomes null and leaves the text unchanged.
        this.detailBlock.Text += this.detailBlock.FindResource("Forced") as String;
        this.cancelButton.IsEnabled = false;
      }

      this.Closed += delegate(Object sender, EventArgs e)
      {
        if (this.updateFlags.IsActive == true)
        {
          NotificationWindow notification = new NotificationWindow("Attention", "It is impossible to skip the update.");
          notification.Topmost = true;
          notification.ShowDialog();
          Application.Current.Shutdown();
        }
      };
    }

    private void UpdateButtonClick(object sender, RoutedEventArgs e)
    {
      this.updateFlags.IsActive = true;
      DialogYesNo.OpenAddress(Constants.PathSettings.DownloadUrl);
      this.Close();
    }

    private void LaterButtonClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }
  }
}
