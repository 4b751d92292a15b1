/*
 * Implements ILogger on top of BaseLogger, which receives the consumer and supplies WriteLog. The
 * Print, Info, Warm and Error overloads each forward their arguments to WriteLog with a fixed
 * level (None for Print), so these groups differ only in that level. Dictionaries become
 * collections of key-value pairs rendered by KeyValueToString. Logger keeps no state of its own,
 * and Dispose comes from BaseLogger, since none is declared here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace HLog
{
    internal class Logger : BaseLogger, ILogger, IDisposable
    {
        /// <summary>
        /// The consumer is handed straight to BaseLogger; Logger never touches it directly.
        /// </summary>
        public Logger(ILogConsumer logConsumer)
            : base(logConsumer)
        {
        }

        #region Print

        /// <summary>
        /// LogLevel.None is the level for which LogEntity leaves out the level column, so Print
        /// records carry no level name.
        /// </summary>
        public void Print()
        {
            WriteLog(LogLevel.None);
        }

        /// <summary>
        /// Single arguments that aren't strings, exceptions, collections or dictionaries land here.
        /// A string goes to the params format overload instead, and an exception goes to
        /// Print(Exception, ...).
        /// </summary>
        public void Print(object obj)
        {
            WriteLog(LogLevel.None, obj);
        }

        /// <summary>
        /// Exactly two strings, e.g. Print("id {0}", "7"), bind here; the null passed to WriteLog
        /// is the absent exception.
        /// </summary>
        public void Print(string format, string arg)
        {
            WriteLog(LogLevel.None, null, format, arg);
        }

        /// <summary>
        /// Print("done") arrives here with an empty args array, not at the collection overload,
        /// even though string is IEnumerable&lt;char&gt;.
        /// </summary>
        public void Print(string format, params object[] args)
        {
            WriteLog(LogLevel.None, null, format, args);
        }

        public void Print(Exception exception, string format, string arg)
        {
            WriteLog(LogLevel.None, exception, format, arg);
        }

        /// <summary>
        /// Print(ex) binds here with a null format and an empty args array; the exception goes to
        /// WriteLog ahead of the format.
        /// </summary>
        public void Print(Exception exception, string format = null, params object[] args)
        {
            WriteLog(LogLevel.None, exception, format, args);
        }

        /// <summary>
        /// WriteLog takes exception, collection, toString and then the message, so the message
        /// moves from first to last position compared with the public signature. A null message
        /// means no message text.
        /// </summary>
        public void Print<T>(IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.None, null, collection, toString, null);
        }

        public void Print<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.None, null, collection, toString, message);
        }

        public void Print<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.None, exception, collection, toString, null);
        }

        public void Print<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.None, exception, collection, toString, message);
        }

        /// <summary>
        /// KeyValueToString is passed as the item formatter, so a dictionary logs as a collection
        /// of entries each rendered like {a =&gt; 1}.
        /// </summary>
        public void Print<T1, T2>(IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.None, null, dictionary, KeyValueToString, null);
        }

        /// <summary>
        /// Dictionary overloads take no custom formatter, so entry text always comes from
        /// KeyValueToString.
        /// </summary>
        public void Print<T1, T2>(string message, IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.None, null, dictionary, KeyValueToString, message);
        }

        #endregion

        #region Debug

        public void Debug()
        {
        }

        public void Debug(object obj)
        {
        }

        public void Debug(string format, string arg)
        {
        }

        public void Debug(string format, params object[] args)
        {
        }

        public void Debug(Exception exception, string format, string arg)
        {
        }

        public void Debug(Exception exception, string format = null, params object[] args)
        {
        }

        public void Debug<T>(IEnumerable<T> collection, Func<T, string> toString = null)
        {
        }

        public void Debug<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null)
        {
        }

        public void Debug<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
        }

        public void Debug<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
        }

        public void Debug<T1, T2>(IDictionary<T1, T2> dictionary)
        {
        }

        public void Debug<T1, T2>(string message, IDictionary<T1, T2> dictionary)
        {
        }

        #endregion

        #region Info

        /// <summary>
        /// Info repeats the Print overloads one for one, and only the level passed to WriteLog
        /// changes, so the binding rules noted on Print apply here as well.
        /// </summary>
        public void Info()
        {
            WriteLog(LogLevel.Info);
        }

        public void Info(object obj)
        {
            WriteLog(LogLevel.Info, obj);
        }

        /// <summary>
        /// As with Print, two string arguments pick this overload over the params one.
        /// </summary>
        public void Info(string format, string arg)
        {
            WriteLog(LogLevel.Info, null, format, arg);
        }

        public void Info(string format, params object[] args)
        {
            WriteLog(LogLevel.Info, null, format, args);
        }

        public void Info(Exception exception, string format, string arg)
        {
            WriteLog(LogLevel.Info, exception, format, arg);
        }

        public void Info(Exception exception, string format = null, params object[] args)
        {
            WriteLog(LogLevel.Info, exception, format, args);
        }

        /// <summary>
        /// Arrays bind here rather than to Info(object). An object[] argument also binds here, with
        /// T inferred as object, so its items are listed instead of being used as format arguments.
        /// </summary>
        public void Info<T>(IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Info, null, collection, toString, null);
        }

        public void Info<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Info, null, collection, toString, message);
        }

        public void Info<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Info, exception, collection, toString, null);
        }

        public void Info<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Info, exception, collection, toString, message);
        }

        /// <summary>
        /// A Dictionary argument binds here, not to the collection overload, because
        /// IDictionary&lt;T1,T2&gt; is a more specific target than
        /// IEnumerable&lt;KeyValuePair&lt;T1,T2&gt;&gt;.
        /// </summary>
        public void Info<T1, T2>(IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Info, null, dictionary, KeyValueToString, null);
        }

        public void Info<T1, T2>(string message, IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Info, null, dictionary, KeyValueToString, message);
        }

        #endregion

        #region Warm

        /// <summary>
        /// Warm mirrors Print and Info with LogLevel.Warm, which the header renders as " WARM "
        /// after padding to five characters.
        /// </summary>
        public void Warm()
        {
            WriteLog(LogLevel.Warm);
        }

        public void Warm(object obj)
        {
            WriteLog(LogLevel.Warm, obj);
        }

        public void Warm(string format, string arg)
        {
            WriteLog(LogLevel.Warm, null, format, arg);
        }

        public void Warm(string format, params object[] args)
        {
            WriteLog(LogLevel.Warm, null, format, args);
        }

        public void Warm(Exception exception, string format, string arg)
        {
            WriteLog(LogLevel.Warm, exception, format, arg);
        }

        /// <summary>
        /// Warm(ex) binds here, not to Warm(object), since Exception matches the first parameter
        /// more closely than object.
        /// </summary>
        public void Warm(Exception exception, string format = null, params object[] args)
        {
            WriteLog(LogLevel.Warm, exception, format, args);
        }

        public void Warm<T>(IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Warm, null, collection, toString, null);
        }

        public void Warm<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Warm, null, collection, toString, message);
        }

        public void Warm<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Warm, exception, collection, toString, null);
        }

        public void Warm<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Warm, exception, collection, toString, message);
        }

        public void Warm<T1, T2>(IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Warm, null, dictionary, KeyValueToString, null);
        }

        public void Warm<T1, T2>(string message, IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Warm, null, dictionary, KeyValueToString, message);
        }

        #endregion

        #region Error

        /// <summary>
        /// Error mirrors the other groups with LogLevel.Error, whose five-letter name fills the
        /// padded level column exactly.
        /// </summary>
        public void Error()
        {
            WriteLog(LogLevel.Error);
        }

        public void Error(object obj)
        {
            WriteLog(LogLevel.Error, obj);
        }

        public void Error(string format, string arg)
        {
            WriteLog(LogLevel.Error, null, format, arg);
        }

        public void Error(string format, params object[] args)
        {
            WriteLog(LogLevel.Error, null, format, args);
        }

        public void Error(Exception exception, string format, string arg)
        {
            WriteLog(LogLevel.Error, exception, format, arg);
        }

        public void Error(Exception exception, string format = null, params object[] args)
        {
            WriteLog(LogLevel.Error, exception, format, args);
        }

        public void Error<T>(IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Error, null, collection, toString, null);
        }

        public void Error<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Error, null, collection, toString, message);
        }

        public void Error<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Error, exception, collection, toString, null);
        }

        /// <summary>
        /// The message and exception trade places when forwarded: WriteLog gets the exception first
        /// and the message last.
        /// </summary>
        public void Error<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null)
        {
            WriteLog(LogLevel.Error,exception, collection, toString, message);
        }

        public void Error<T1, T2>(IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Error, null, dictionary,KeyValueToString, null);
        }

        public void Error<T1, T2>(string message, IDictionary<T1, T2> dictionary)
        {
            WriteLog(LogLevel.Error, null, dictionary, KeyValueToString, message);
        }

        #endregion

        /// <summary>
        /// Doubled braces are literal, so key "a" with value 1 renders as "{a =&gt; 1}". A null key
        /// or value renders as empty text, e.g. "{a =&gt; }".
        /// </summary>
        private string KeyValueToString<T1,T2>(KeyValuePair<T1,T2> keyValue)
        {
            return $"{{{keyValue.Key} => {keyValue.Value}}}";
        }
    }
}
