/*
 * Builds a dialog control that shows a header and an optional message, then grows its own height
 * once loaded by the rendered message height. The constructor sets the text and subscribes the
 * Loaded handler. A static helper hands an address to the operating system shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using TheEdge.Data.Objects;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;

namespace TheEdge.CustomControls.Dialogs
{
    public partial class DialogYesNo : UserControl
    {
        public DialogYesNo(string header, string message)
        {
            this.InitializeComponent();

            this.Header.Text = header;
            // A null or empty message collapses its text block, so it takes no layout space and
            // adds nothing to the height later.
            if (string.IsNullOrEmpty(message))
            {
                this.Message.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Message.Text = message;
            }
            this.Loaded += DialogYesNo_Loaded;

        }
        void DialogYesNo_Loaded(object sender, System.EventArgs e)
        {
            // ActualHeight is only known after layout, which is why this runs on Loaded; a
            // collapsed message measures 0, leaving Height unchanged.
            this.Height = this.Height + this.Message.ActualHeight;
        }

#pragma warning disable S108 // Nested blocks of code should not be left empty
        void add_Click(object sender, System.Windows.RoutedEventArgs e)
#pragma warning restore S108 // Nested blocks of code should not be left empty
        {

        }

        /// <summary>
        /// Opens the address without blocking the caller.
        /// </summary>
        internal static void OpenAddress(string address)
        {
            // With UseShellExecute set, the shell picks the handler for the address, such as a
            // default browser for a web link.
            Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
        }
    }
}
