/*
 * Sets up logging for the application's lifetime. OnStartup builds a LogManager from
 * LoggerSettings and takes one logger from it. The dispatcher exception handler records unhandled
 * UI-thread exceptions as fatal errors, and OnExit disposes the manager.
 */
using HLog;
using System.Windows;
using System.Windows.Threading;

namespace DormeLor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private LogManager logManager;
        private ILogger logger;

        /// <summary>
        /// The logger is created before StartupUri shows the main window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            logManager = new LogManager(new LoggerSettings());
            logger = logManager.CreateLogger();
            logger?.Info("Application started");
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Only logs the exception; e.Handled is left as it arrived.
            logger?.FatalError(e.Exception);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            logManager?.Dispose();
            base.OnExit(e);
        }
    }
}
