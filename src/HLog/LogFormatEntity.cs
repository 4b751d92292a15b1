/*
 * Extends the base record with an optional format message and exception. GetDescription takes the
 * base header, drops its trailing period, and appends " -" plus the formatted message, then the
 * exception type and message, adding the stack trace only at Debug level. A custom formatter
 * prints null arguments as NULL. Any failure while building the text yields that failure's
 * ToString instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace HLog
{
    internal class LogFormatEntity : LogEntity
    {
        /// <summary>
        /// Handed to AppendFormat, so every placeholder goes through Format and null arguments
        /// print as "NULL" instead of empty text. Formattable values receive this provider, whose
        /// GetFormat returns null for culture requests, leaving numbers and dates to the current
        /// culture.
        /// </summary>
        private class NullFormat : IFormatProvider, ICustomFormatter
        {
            public string Format(string format, object arg, IFormatProvider formatProvider)
            {
                if (arg == null)
                {
                    return "NULL";
                }
                if (arg is IFormattable formattable)
                {
                    return formattable.ToString(format, formatProvider);
                }
                else
                {
                    return arg.ToString();
                }
            }

            public object GetFormat(Type formatType)
            {
                if (formatType != typeof(ICustomFormatter))
                {
                    return null;
                }
                else
                {
                    return this;
                }
            }
        }

        protected static readonly IFormatProvider nullFormatProvider = new NullFormat();

        protected readonly Exception exception;
        protected readonly string format;
        protected readonly object[] args;

        public LogFormatEntity(LogLevel logLevel, DateTime dateTime, Thread thread, StackFrame stackFrame, Exception exception, string format, params object[] args) :
            base(logLevel, dateTime, thread, stackFrame)
        {
            this.exception = exception;
            this.format = format;
            this.args = args;
        }

        public override string GetDescription()
        {
            try
            {
                var logText = new StringBuilder(" -");
                string exceptionText = null;
                if (format != null)
                {
                    // With no args the format is appended verbatim, so a message like "set {x}"
                    // keeps its braces instead of failing as a format string.
                    if (args.Any())
                    {
                        logText.Append(' ')
                            .AppendFormat(nullFormatProvider, format, args);
                    }
                    else
                    {
                        logText.Append(' ')
                            .Append(format);
                    }
                }
                if (exception != null)
                {
                    // exceptionText starts null, and += on a null string yields just the right
                    // side. The stack trace is added only at Debug, on a new line.
                    exceptionText += $" {exception.GetType().Name}: {exception.Message}";
                    if (logLevel == LogLevel.Debug && exception.StackTrace != null)
                    {
                        exceptionText += $" {Environment.NewLine}{exception.StackTrace}";
                    }
                }
                // Example: Error with format "load {0}", arg null and an IOException "disk" gives
                // "12:00:00.000 ERROR [7](Repo.Load) - load NULL IOException: disk", with no
                // closing period. With no format, the text before the exception is just " -".
                return $"{base.GetDescription().TrimEnd('.')}{logText}{exceptionText}";
            }
            catch (Exception ex)
            {
                // A bad format such as "{1}" with one argument throws FormatException; returning
                // its text keeps the failure inside the log line rather than in the caller.
                return ex.ToString();
            }
        }
    }
}
