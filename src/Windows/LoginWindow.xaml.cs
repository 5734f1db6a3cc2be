/*
 * Runs the login window: it checks that both fields are filled and saves or clears remembered
 * credentials, with the password encrypted per Windows user. It then asks the owner's view model
 * to look up the account and acts on the reply. Plain-text replies become status messages, and a
 * pipe-delimited success reply fills the shared session values in Constants. A successful login
 * marks the owner as logged in and closes only this window, while any other close shuts down the
 * application.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using TheEdge.Helpers;
using TheEdge.Helpers.Enums;
using TheEdge.Properties;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using TheEdge.CustomControls;
using TheEdge.Data.Objects;
using ArrayList = System.Collections.ArrayList;

namespace TheEdge.Windows
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow
    {
        /// <summary>
        /// Hides the base Window.Owner with the main window passed to the constructor, which is
        /// used for the account lookup and to report a successful login.
        /// </summary>
        internal new MainWindow Owner;

        /// <summary>
        /// Stays true except just before the Close that follows a successful login, so that any
        /// other close ends the application.
        /// </summary>
        private bool _noClose = true;

        public LoginWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            Owner = mainWindow;
            FooterText.Text = string.Format("Alpha vs 1.1.{0}", Constants.GetAssemblyVersion());
            HeaderText.Text = Constants.ApplicationTitle;
            StatusText.Visibility = Visibility.Visible;

            try
            {
                // Fields are prefilled only when both a username and a password were stored, which
                // gives RememberMe a consistent initial state.
                if (!string.IsNullOrEmpty(Settings.Default.Username) && !string.IsNullOrEmpty(Settings.Default.Password))
                {
                    UsernameBox.Text = Settings.Default.Username;
                    PasswordInput.Password = UnprotectPassword(Settings.Default.Password);
                    RememberMe.IsChecked = true;
                }
                else
                    UsernameBox.Focus();
            }
            catch (Exception)
            {
                
            }


            Closing += loginWindow_OnClosing;
        }

        void loginWindow_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clicking BtnClose leaves the flag true, so Shutdown ends the whole application;
            // after a successful login only this window closes, and the flag is set back to true.
            if (_noClose)
            {
                Application.Current.Shutdown();
                return;
            }
            _noClose = true;
        }

        private void BtnLogin_OnClick(object sender, RoutedEventArgs e)
        {
            StatusText.Visibility = Visibility.Hidden;
            if (string.IsNullOrEmpty(UsernameBox.Text))
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Username is empty";
                return;
            }
            if (string.IsNullOrEmpty(PasswordInput.Password))
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Password is empty";
                return;
            }
            if (RememberMe.IsChecked == true)
            {
                Settings.Default.Username = UsernameBox.Text;
                Settings.Default.Password = ProtectPassword(PasswordInput.Password);
                Settings.Default.Save();
            }
            else
            {
                // Clearing both settings makes the next launch show empty fields and focus
                // UsernameBox.
                Settings.Default.Username = string.Empty;
                Settings.Default.Password = string.Empty;
                Settings.Default.Save();
            }
            StatusText.Visibility = Visibility.Visible;
            StatusText.Text = "Checking Server Connectivity.";
            // Invoking an empty action at Render priority lets the new status text be drawn before
            // the synchronous lookup below blocks the UI thread.
            StatusText.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
            string response = Owner.GetViewModel().LookupDatabaseValue(Databases.DB2, UsernameBox.Text, PasswordInput.Password);

            // These whole-reply phrases are checked before the reply is split into fields.
            if (response.Contains("Registration Successfull"))
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Please check your Email for activation of your account";
                return;
            }

            if (response.Contains("Wrong username or password"))
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Wrong username or password";
                return;
            }

            // For a reply such as "success|active|x|S1|F|A;B", SessionId becomes "S1",
            // ExportFormat and SessionKey become "F", and the names A and B are added to
            // PendingNames.
            string[] a = response.Split('|');

            if (a[0].Contains("success"))
            {
                Constants.SessionId = a[3];
                Constants.ExportFormat = a[4];
                Constants.SessionKey = a[4];
                if (a[1].Contains("active"))
                {
                    var aa = a[5].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Access requires Constants.DefaultLabel to be one of the semicolon-separated
                    // entries; RemoveEmptyEntries drops blanks, so ";;" yields no entries and is
                    // denied.
                    if (!aa.Contains(Constants.DefaultLabel))
                    {
                        StatusText.Visibility = Visibility.Visible;
                        StatusText.Text = "Access denied";
                        return;
                    }
                    foreach (string aq in aa)
                    {
                        // Names are appended to the shared list without clearing it first.
                        Constants.PendingNames.Add(aq);
                    }
                    Owner.SetLoggedIn(true);
                    _noClose = false;
                    Close();

                    return;
                }
            }
            // Reached when the first field lacks "success" or the status lacks "active"; an
            // unmatched reply leaves "Checking Server Connectivity." showing.
            if (a[0] == "Username is empty")
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Username is empty";
                return;
            }

            if (a.Length > 1 && a[1] == "Password is empty")
            {
                StatusText.Visibility = Visibility.Visible;
                StatusText.Text = "Password is empty";
                return;
            }
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private static string ProtectPassword(string password)
        {
            // CurrentUser scope means only the same Windows account can decrypt the data, and
            // Base64 lets the bytes be stored in a string setting.
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        private static string UnprotectPassword(string stored)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        internal sealed class ActionCache
        {
        }
    }
}
