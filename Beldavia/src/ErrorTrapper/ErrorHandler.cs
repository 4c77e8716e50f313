using System;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace Beldavia.ErrorTrapper
{
    /// <summary>
    /// Catches the unhandled exceptions of a Windows Forms program, logs them and shows them to the
    /// user in a message box under the program's error-trapper title.
    /// </summary>
    public static class ErrorHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ErrorHandler));
        private static string _title;

        /// <summary>
        /// Hooks the UI thread's and the application domain's unhandled exceptions. Call it first
        /// in Main, before any window is created. An exception on the UI thread is shown and the
        /// program goes on; one on another thread is shown before the runtime ends the program.
        /// </summary>
        public static void SetupErrorTrapper(string title)
        {
            _title = title;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException -= OnThreadException;
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Report(e.Exception, false);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Report(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private static void Report(Exception ex, bool terminating)
        {
            string text = BaseException.ExceptionToString(ex, terminating ? "An unhandled error ends the program:" : "An unhandled error occurred:");
            Log.Fatal(_title, ex);
            try
            {
                MessageBox.Show(text, _title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception showError)
            {
                // No window can be shown (e.g. no display): the log and the console keep the report.
                Log.Error("The error report could not be shown.", showError);
                Console.Error.WriteLine(_title + Environment.NewLine + text);
            }
        }
    }
}
