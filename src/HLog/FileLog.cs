/*
 * Writes log lines to one append-mode file per UTC day in a directory, and each fatal error to a
 * file of its own. The constructor records the entry assembly's version for file names and creates
 * the directory, ignoring errors. Open prunes old log files on the thread pool, then opens the
 * day's file. WriteLine and Flush do nothing while the writer is null, as before Open or after it
 * fails. The file name is fixed at Open, so a long-running writer keeps using the file of the day
 * it opened.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Text;
using System.IO;
using System.Linq;

namespace HLog
{
    /// <summary>
    /// Пишет лог в файл
    /// </summary>
    class FileLog: ILogConsumer, IDisposable
    {
        readonly string logDirectory;
        readonly int maxCountLogFiles = 10;
        readonly Encoding encoding = Encoding.UTF8;
        StreamWriter writer;
        readonly string appVersion;
        public bool IsOpened { private set; get; }

        public FileLog(string logDirectory)
        {
            // Any exception is swallowed, so construction never throws.
            try
            {
                // With no entry assembly appVersion is null, which interpolation renders as an
                // empty segment in file names.
                appVersion = Assembly.GetEntryAssembly()?.GetName().Version.ToString();
                this.logDirectory = logDirectory;
                if (!Directory.Exists(this.logDirectory))
                {
                    Directory.CreateDirectory(this.logDirectory);
                }
            }
            catch (Exception)
            {
            }
        }

        private bool disposed = false;

        public void WriteLine(string message)
        {
            // Unlike Flush, this throws after disposal.
            if (disposed)
                throw new ObjectDisposedException(this.GetType().Name);
            writer?.WriteLine(message);
        }

        public void Flush()
        {
            writer?.Flush();
        }

        public void Open()
        {
            try
            {
                // Only Log_ files are counted and pruned; FE_ fatal-error files are never removed
                // here.
                var files = Directory.GetFiles(logDirectory, "Log_*.log");

                // Runs only above the limit: with 11 files one, the oldest by write time, is
                // deleted; with 10 none are.
                if (files.Length > maxCountLogFiles)
                {
                    DeleteFiles(files);
                }

                var fileName = Path.Combine(logDirectory, $"Log_{appVersion}__{DateTime.UtcNow:dd_MM_yy}.log");
                // Append mode, so reopening on the same day continues the existing file.
                writer = new StreamWriter(fileName, true, Encoding.UTF8);
                IsOpened = true;
            }
            catch (Exception)
            {

            }
        }

        public void WriteFatalError(string message)
        {
            // The time parts come in the order seconds, minutes, 12-hour hours.
            var pref = $"FE_{appVersion}_{DateTime.UtcNow.ToString("dd_MM_yy__ss_mm_hh")}";
            var fileName = Path.Combine(logDirectory, $"{pref}.log");
            // On a name clash a new GUID is appended to the prefix until the name is unused.
            while (File.Exists(fileName))
            {
                fileName = Path.Combine(logDirectory, $"{pref}{Guid.NewGuid()}.log");
            }

            using (var fileStream = File.Create(fileName))
            using (var sw = new StreamWriter(fileStream, encoding))
            {
                sw.WriteLine(message);
                sw.Flush();
            }
        }

        private void DeleteFiles(string[] files)
        {
            // Deletion is queued so Open does not wait on it; the array is the listing taken
            // before the new file is opened.
            ThreadPool.QueueUserWorkItem(obj => {

                // Files past the first maxCountLogFiles, newest written first, are deleted. Names
                // start with the day of the month, so they don't sort by date. Errors on single
                // files are ignored.
                foreach (var file in files.OrderByDescending(File.GetLastWriteTimeUtc).Skip(maxCountLogFiles))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {

                    }
                }
            });
        }

        #region IDisposable Support
        

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The finalizer leaves the writer alone: its stream may already be finalized.
            if(disposing && writer != null)
            {
                writer.Flush();
                writer.Dispose();
                writer = null;
            }
            disposed = true;
        }

        ~FileLog()
        {
            Dispose(false);
        }
        #endregion



    }
}
