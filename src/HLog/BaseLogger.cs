/*
 * Collects log entries from any thread and writes them to an ILogConsumer on background tasks, so
 * callers never block on output. Each write puts an entity in a concurrent queue and starts a
 * task. Tasks take turns on one lock: the first opens the consumer and writes a banner, and each
 * then drains the whole queue and flushes. One task may therefore write entries queued by other
 * threads, and later tasks find nothing left. Dispose drains under the same lock, marks the logger
 * disposed, then disposes the consumer if it is IDisposable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HLog
{
    abstract class BaseLogger : IDisposable
    {
        private readonly ILogConsumer logConsumer;
        private readonly ConcurrentQueue<ILogEntity> logEntities = new ConcurrentQueue<ILogEntity>();

        protected BaseLogger( ILogConsumer logConsumer)
        {
            this.logConsumer = logConsumer;
        }

        /// <summary>
        /// Writes synchronously to the consumer, bypassing the queue, lock and disposed check, so
        /// the text is not ordered with queued entries. Environment.NewLine followed by AppendLine
        /// leaves one blank line between the message and the stack trace.
        /// </summary>
        public void FatalError(Exception exception)
        {
            var sb = new StringBuilder()
                .Append(exception.Source).Append(" - ").Append(exception.Message)
                .Append(Environment.NewLine).AppendLine().AppendLine(exception.StackTrace);

            logConsumer.WriteFatalError(sb.ToString());
        }

        public void WriteLine(string line)
        {
            WriteEntity(new LogStringEntity(line));
        }

        protected virtual void WriteLog(LogLevel logLevel)
        {
            // Frame 0 is this method, so skip count 2 records the caller of the subclass method
            // that called WriteLog directly; false skips file and line info.
            WriteEntity(new LogEntity(logLevel, DateTime.UtcNow, Thread.CurrentThread,
                                      new StackFrame(2, false)));
        }

        protected virtual void WriteLog(LogLevel logLevel, object obj)
        {
            WriteEntity(new LogObjEntity(logLevel, DateTime.UtcNow, Thread.CurrentThread,
                                      new StackFrame(2, false), obj));
        }

        protected virtual void WriteLog(LogLevel logLevel, Exception exception, string format, params object[] args)
        {
            WriteEntity(new LogFormatEntity(logLevel, DateTime.UtcNow, Thread.CurrentThread, new StackFrame(2, false), exception, format, args));
        }

        protected virtual void WriteLog<T>(LogLevel logLevel, Exception exception, IEnumerable<T> collection, Func<T, string> toString, string message)
        {
            WriteEntity(new LogCollectionEntity<T>(logLevel, DateTime.UtcNow, Thread.CurrentThread, new StackFrame(2, false), exception, collection, toString, message));
        }

        /// <summary>
        /// Throws ObjectDisposedException once disposed, so nothing is queued that could never be
        /// written.
        /// </summary>
        protected void WriteEntity(ILogEntity logEntity)
        {
            if (disposed)
                throw new ObjectDisposedException(this.GetType().Name);
            // Callers never wait for I/O. The entry is queued at once, in call order, so Dispose
            // writes it even if its task has not run yet.
            logEntities.Enqueue(logEntity);
            // One task per entry; the lock in LoggerDoWork keeps them from writing at the same
            // time.
            Task.Run(() => {
               LoggerDoWork();
            });
        }

        private readonly object lockObj = new object();

        private void LoggerDoWork()
        {
            lock (lockObj)
            {
                // A task that runs after Dispose finds its entry already written.
                if (disposed)
                    return;

                // Runs on every pass while IsOpened is false, so a failed Open is retried by the
                // next task.
                if (!logConsumer.IsOpened)
                {
                    logConsumer.Open();
                    // The banner has 50 '=' characters on each side of the label.
                    var str = new string('=', 50);
                    logConsumer.WriteLine(str + "  START LOGGING  " + str);
                }

                // Also takes entries other threads queue during the loop, so it ends only when the
                // queue is seen empty.
                while (logEntities.TryDequeue(out var logEntity))
                {
                    logConsumer.WriteLine(logEntity.GetDescription());
                }

                logConsumer.Flush();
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

            // Remaining entries are drained under the same lock, opening the consumer if no task
            // has yet, so no background task writes at the same moment or after. The finalizer
            // path skips this.
            if (disposing)
            {
                lock (lockObj)
                {
                    // Monitor locks are reentrant, so the nested lock in LoggerDoWork succeeds on
                    // this thread, and disposed is still false, so it does not return early.
                    if (!logEntities.IsEmpty)
                        LoggerDoWork();
                    disposed = true;
                }

                (logConsumer as IDisposable)?.Dispose();
            }

            // On the finalizer path only the flag is set; the queue and consumer are left
            // untouched.
            disposed = true;
        }

        ~BaseLogger()
        {
            Dispose(false);
        }
        #endregion
    }
}
