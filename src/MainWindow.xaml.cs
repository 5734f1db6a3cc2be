/*
 * The application's main window. The constructor attaches the rendered, loaded and closing
 * handlers, creates the view model, and may show a modal login window before the window appears.
 * On load it checks the version, which can shut the app down or show an update window. It then
 * loads the exchanges and, if logged in, starts a timer that reloads them every six seconds on the
 * UI thread. Closing is held back until the user confirms in a dialog.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;

using Constants = TheEdge.Helpers.Constants;
using Application = System.Windows.Application;
using Window = System.Windows.Window;

using MaterialDesignThemes.Wpf;

using App.Logging;
using TheEdge.CustomControls.Dialogs;
using TheEdge.Windows;

namespace TheEdge
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private ExchangeWatcher exchangeWatcher;
        internal CookieContainer Cookies;
        /// <summary>
        /// True while the close confirmation dialog is open, so repeated close requests don't open
        /// a second dialog.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Set only after the user confirms, so the final Close call is let through instead of
        /// being cancelled again.
        /// </summary>
        private bool alreadyClosing;
        private Timer timerNetCxn;
        /// <summary>
        /// Lets at most one timer callback refresh the exchanges at a time.
        /// </summary>
        private object lockConnectivitiyThread;
        private bool loggedIn;

        internal ExchangeWatcher GetViewModel()
        {
            return this.exchangeWatcher;
        }

        internal void SetViewModel(ExchangeWatcher value)
        {
            this.exchangeWatcher = value;
        }

        internal bool IsLoggedIn()
        {
            return this.loggedIn;
        }

        internal void SetLoggedIn(bool value)
        {
            this.loggedIn = value;
        }

        private Timer GetRefreshTimer()
        {
            return this.timerNetCxn;
        }

        private void SetRefreshTimer(Timer value)
        {
            this.timerNetCxn = value;
        }

        public MainWindow()
        {
            this.timerNetCxn = null;
            this.Cookies = new CookieContainer();
            this.lockConnectivitiyThread = new object();
            this.InitializeComponent();
            base.ContentRendered += new EventHandler(this.OnContentRendered);
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
            this.Closing += new CancelEventHandler(this.OnClosing);

            // set your app’s networking code to require TLS 1.2.
            // Add the following line before you send an HTTPS request
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            SetViewModel(new ExchangeWatcher(this));
            
            // The login window is modal, so the constructor blocks here until it is closed.
            if (string.IsNullOrEmpty(Constants.ExportFormat))
            {    
                    LoginWindow loginWindow = new LoginWindow(this);
                    loginWindow.ShowDialog();

            }
        }

        private async void OnClosing(object sender, CancelEventArgs e)
        {
            // The close is cancelled before the await because this handler is async. Setting
            // Cancel after the dialog returns would come too late, so a confirmed close calls
            // Close again instead.
            if (!this.alreadyClosing)
                e.Cancel = true;

            if (this.isClosing)
                return;

            DialogYesNo dialog = new DialogYesNo(MainWindowTexts.Confirm_Closure, MainWindowTexts.Confirm_CloseApp);
            this.isClosing = true;
            var result = await DialogHost.Show(dialog, "RootDialog");
            // Any answer other than yes resets the flag, so a later close request asks again.
            if (!Convert.ToBoolean(Convert.ToString(result)))
            {
                this.isClosing = false;
                return;
            }

            // isClosing stays true, so the OnClosing call raised by Close returns early without
            // cancelling.
            this.alreadyClosing = true;
            this.Close();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CheckForUpdates();
            GetViewModel().LoadExchanges();
            // Due time and period are both 6000 ms: the first refresh runs six seconds after load,
            // then every six seconds.
            if (IsLoggedIn())
                SetRefreshTimer(new Timer(new TimerCallback(OnRefreshTimer), null, 6000, 6000));
        }

        private void CheckForUpdates()
        {
            GetViewModel().CheckVersion();

            // An empty latest version after CheckVersion shows a notification and shuts the
            // application down.
            if (string.IsNullOrEmpty(Constants.LatestVersion))
            {
                new NotificationWindow(MainWindowTexts.Message_ExeUpdated, String.Empty) { Owner = this }.ShowDialog();
                Application.Current.Shutdown();
                return;
            }

            Version currentVersion = new Version(Constants.GetAssemblyVersion());
            Version latestVersion = new Version(Constants.LatestVersion);

            // For example, current 1.2.0 and latest 1.3.0 shows the modal update window. Equal
            // versions skip it.
            if (latestVersion > currentVersion)
            {
                UpdateWindow updateWindow = new UpdateWindow(Constants.IsUpdateMandatory);
                updateWindow.Owner = this;
                updateWindow.ShowDialog();
            }
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            this.OverviewView.SetupViews(this, GetViewModel().GetFirstExchange());
            // With more than one exchange the main view also gets the full list. Otherwise it gets
            // only the first exchange.
            if (GetViewModel().GetExchanges().Count > 1)
            {
                this.MainView.SetupViewsWithList(this, GetViewModel().GetFirstExchange(), GetViewModel().GetExchanges());
                return;
            }

            this.MainView.SetupViews(this, GetViewModel().GetFirstExchange());
        }

        /// <summary>
        /// Runs on a thread-pool thread. Ticks with no network available do nothing.
        /// </summary>
        private void OnRefreshTimer(object state)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return;
            this.Dispatcher.Invoke(new Action(() => { }));

            // TryEnter does not wait, so a tick that overlaps a refresh still running is skipped.
            if (!Monitor.TryEnter(lockConnectivitiyThread))
                return;

            try
            {
                // LoadExchanges runs on the UI thread through the dispatcher. Its exceptions are
                // caught here and written to both logs.
                this.Dispatcher.Invoke(new Action(GetViewModel().LoadExchanges));
            }
            catch (Exception exception)
            {
                SessionLog.GetLogger(MainWindowTexts.LoggerName).Error(exception);
                SessionLog.Instance().WriteLine(exception.ToString());
            }
            finally
            {
                Monitor.Exit(lockConnectivitiyThread);
            }
        }

        internal sealed class ClosingWorkflow
        {
        }
    }
}
