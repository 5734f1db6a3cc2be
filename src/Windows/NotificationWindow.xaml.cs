/*
 * Shows a window with a header and an optional message, and grows its height once rendered so the
 * message text fits. A static helper passes chart data set binding on to another class.
 */
using AmCharts.Windows.Stock.Data;
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Views;

namespace TheEdge.Windows
{
  /// <summary>
  /// Interaction logic for NotificationWindow.xaml
  /// </summary>
  public partial class NotificationWindow : Window
  {
    public NotificationWindow(string header, string message)
    {
      this.InitializeComponent();
      this.titleBlock.Text = header;
      if (String.IsNullOrEmpty(message))
      {
        // A collapsed element reports an ActualHeight of zero, so the ContentRendered handler adds
        // no height when there is no message.
        this.messageBlock.Visibility = Visibility.Collapsed;
      }
      else
      {
        this.messageBlock.Text = message;
      }

      this.ContentRendered += this.NotificationWindow_ContentRendered;
    }

    private void NotificationWindow_ContentRendered(object sender, EventArgs e)
    {
      this.Height += this.messageBlock.ActualHeight;
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    internal static void SetChartMemberPaths(DataSet dataSet, string memberPath, char key1, int key2)
    {
      Breadth.BindMemberPaths(dataSet, memberPath, key1, key1);
    }
  }
}
