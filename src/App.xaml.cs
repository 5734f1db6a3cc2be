using System.Windows;

namespace TheEdge
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shuts the application down with the given exit code.
        /// </summary>
        internal static void ExitApplication(int exitCode, int key1, char key2)
        {
            Current.Shutdown(exitCode);
        }
    }
}
