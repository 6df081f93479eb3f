/*
 * Starts the Windows Forms application with a main window and routes any unhandled exception to an
 * error dialog showing the message, stack trace and program version. Exceptions raised on the UI
 * thread go to ApplicationThreadException, which lets the program continue after the dialog
 * closes. Any other unhandled exception goes to CurrentDomainUnhandledException, which always ends
 * the process.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

namespace Oscilloscope
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, because WinForms throws
            // InvalidOperationException if it is called later.
            Application.SetCompatibleTextRenderingDefault(false);
            // Both handlers are attached before Application.Run, so exceptions raised while the
            // main form is built and shown are also caught.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomainUnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ApplicationThreadException);
            Application.Run(new FormMain());
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                FormUnhandledException formUnhandledException = new FormUnhandledException();
                formUnhandledException.ErrorMessage = ex.Message;
                formUnhandledException.ProgramVersion = ResourceMain.OscilloscopeTitle + " " +
                    Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
                    Assembly.GetExecutingAssembly().GetName().Version.Minor + "." +
                    Assembly.GetExecutingAssembly().GetName().Version.Build;
                formUnhandledException.ErrorLocation = ex.StackTrace;
                // Tells the dialog that the process will end once it is closed.
                formUnhandledException.WillExit = true;
                formUnhandledException.ShowDialog();
            }
            finally
            {
                // Because this is in finally, the process exits with code -1 even if building or
                // showing the dialog throws.
                Environment.Exit(-1);
            }
        }

        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            FormUnhandledException formUnhandledException = new FormUnhandledException();
            formUnhandledException.ErrorMessage = ex.Message;
            formUnhandledException.ProgramVersion = ResourceMain.OscilloscopeTitle + " " +
                Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
                Assembly.GetExecutingAssembly().GetName().Version.Minor + "." +
                Assembly.GetExecutingAssembly().GetName().Version.Build;
            formUnhandledException.ErrorLocation = ex.StackTrace;
            // The message loop keeps running after this dialog closes, so the application stays
            // open.
            formUnhandledException.WillExit = false;
            formUnhandledException.ShowDialog();
            formUnhandledException.Dispose();
        }
    }
}
