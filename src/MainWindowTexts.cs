namespace TheEdge
{
    /// <summary>
    /// Texts that MainWindow shows and logs under.
    /// </summary>
    internal static class MainWindowTexts
    {
        internal const string Confirm_Closure = "Close TheEdge";
        internal const string Confirm_CloseApp = "Do you want to close the application?";
        /// <summary>
        /// Shown just before shutdown when no latest version is known.
        /// </summary>
        internal const string Message_ExeUpdated = "The update server can't be reached. The application will close.";
        internal const string LoggerName = "MainWindow";
    }
}
