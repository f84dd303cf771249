/*
 * Starts the main form after sending unhandled exceptions to the log file: UI-thread exceptions go
 * through ThreadException, and exceptions from other threads go through the AppDomain event.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace gsx
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This call has to come before any window is created. CatchException routes UI-thread
            // exceptions to ThreadException.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (object sender, ThreadExceptionEventArgs e) => log(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (object sender, UnhandledExceptionEventArgs e) => log((Exception)e.ExceptionObject);
            Application.Run(new Form1());
        }

        // Unhandled exceptions are appended to the log that Settings > Error log shows.
        static void log(Exception ex)
        {
            File.AppendAllText(Module2.pthlg, DateTime.Now + " " + ex + "\r\n");
        }
    }
}
