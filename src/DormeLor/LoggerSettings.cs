using HLog;
using System;
using System.IO;

namespace DormeLor
{
    /// <summary>
    /// The program logs to files under the user's local application data.
    /// </summary>
    class LoggerSettings : ILoggerSettings
    {
        public TypeLogger TypeLogger => TypeLogger.File;

        public bool IsEnabled { get; set; } = true;

        public string LogDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DormeLor", "Logs");
    }
}
