using System;

namespace Optimist.ui
{
    internal delegate void StatusHandler(object sender, StatusEventArgs e);

    /// <summary>
    /// A message for the main window's status bar.
    /// </summary>
    internal class StatusEventArgs : EventArgs
    {
        internal StatusEventArgs(string message, bool isError)
        {
            Message = message;
            IsError = isError;
        }

        internal string Message { get; private set; }

        internal bool IsError { get; private set; }
    }
}
