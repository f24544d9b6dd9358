/*
 * Shows exceptions to the user in a message box titled Optimist and also logs them when a Logger
 * has been set. The verbose flag and the logger are static, so every instance used through
 * IErrorHandler shares them.
 */
namespace Optimist.ui
{
    using System;
    using System.Windows.Forms;
    using Optimist.Class;
    using Optimist.Class.Logging;

    internal class OptimFout : IErrorHandler
    {
        private static bool m_bVerbose;

        internal static ILogger Logger { get; set; }

        internal static bool ShowVerboseErrors { get => m_bVerbose; set => m_bVerbose = value; }

        internal static void Afhandelen(Exception ex)
        {
            if (ShowVerboseErrors)
            {
                MessageBox.Show(ex.Message + "\nStackTrace:\n" + ex.StackTrace, "Optimist", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                MessageBox.Show(ex.Message, "Optimist", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            if (Logger != null)
            {
                Logger.Error(ex.Message, ex);
            }
        }

        public void HandleException(Exception ex)
        {
            OptimFout.Afhandelen(ex);
        }

        public void LogException(Exception ex)
        {
            // Logs only, with no message box. Nothing happens while Logger is null.
            if (Logger != null)
            {
                Logger.Error(ex.Message, ex);
            }
        }
    }
}
