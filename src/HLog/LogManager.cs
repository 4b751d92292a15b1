/*
 * Picks and caches a logger according to ILoggerSettings and exposes it through a static Instance.
 * Settings, the file logger and the current instance are static and shared by every LogManager,
 * while the console logger belongs to one manager. CreateLogger stores its choice in the static
 * instance and returns it. Instance yields null whenever settings disable logging. Dispose
 * disposes the shared file logger and clears the cached loggers.
 */
using System;
using System.Reflection;


namespace HLog
{
    public class LogManager: ILogFactory, IDisposable
    {
        /// <summary>
        /// Each constructor overwrites this, so the latest manager's settings govern Instance and
        /// CreateLogger.
        /// </summary>
        static ILoggerSettings loggerSettings;
        static ILogger fileLogger;
        ILogger consoleLogger;

        static ILogger instance;

        public LogManager(ILoggerSettings settings)
        {
            loggerSettings = settings;
        }

        public ILogger CreateLogger()
        {
            // Errors are swallowed; instance keeps whatever was assigned before the failure.
            try
            {
                switch (loggerSettings.TypeLogger)
                {
                    case TypeLogger.None:
                        instance = null;
                        break;
                    case TypeLogger.Console:
                        instance = GetConsoleLogger();
                        break;
                    case TypeLogger.File:
                        instance = GetFileLogger(loggerSettings.LogDirectory);
                        break;
                    // Any other setting falls back to the file logger.
                    default:
                        instance = GetFileLogger(loggerSettings.LogDirectory);
                        break;
                }

                // Runs only when logging is enabled and a logger was chosen, since Instance is
                // null otherwise.
                Instance?.Debug("Created logger: {0}.",instance.GetType().Name);
            }
            catch(Exception)
            {

            }

            return instance;
        }

        public static ILogger Instance
        {
            get
            {
                if (!loggerSettings.IsEnabled)
                    return null;
                else
                    return instance;
            }
        }
        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            //  отчиска собственных ресурсов
            // The finalizer leaves the shared statics alone, as other managers may still use them.
            if (disposing)
            {
                (fileLogger as IDisposable)?.Dispose();
                fileLogger = null;
                consoleLogger = null;
                // Afterwards Instance returns null until CreateLogger runs again.
                instance = null;
            }
            disposed = true;
        }

        ~LogManager()
        {
            Dispose(false);
        }
        #endregion

        private ILogger GetConsoleLogger()
        {
            // Cached per manager, so repeated CreateLogger calls reuse one console logger.
            if (consoleLogger == null)
            {
                consoleLogger = new Logger(new ConsoleLog());
            }

            return consoleLogger;
        }

        /// <summary>
        /// The first successful call builds the logger in a subdirectory named after the entry
        /// assembly version; later calls return that cached logger whatever directory is passed. If
        /// creation throws, null is returned and the next call tries again.
        /// </summary>
        public static ILogger GetFileLogger(string directory)
        {
            try
            {
                if (fileLogger == null)
                {
                    string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
                    return fileLogger = new Logger(new FileLog(System.IO.Path.Combine(directory, version)));
                }
            }
            catch (Exception)
            {

            }

            return fileLogger;
        }
    }
}
