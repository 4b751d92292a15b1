/*
 * Declares the caller-facing logging API as five groups of overloads, Print, Debug, Info, Warm and
 * Error, that share one shape. Each group takes no arguments, one object, a format with arguments,
 * an exception with an optional format, a collection with an optional item formatter, or a
 * dictionary, in most cases with an optional message. FatalError and WriteLine sit outside that
 * pattern. Several overloads can fit one call, and C# overload resolution decides which one runs,
 * so adding an overload can reroute existing calls without any compile error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace HLog
{
    public interface ILogger
    {
        #region Print

        void Print();

        void Print(object obj);

        /// <summary>
        /// A call with exactly two string arguments binds here rather than to the params form,
        /// since a normal-form match beats an expanded params array.
        /// </summary>
        void Print(string format, string arg);

        /// <summary>
        /// A single string argument, e.g. Print("done"), binds here with an empty args array. It
        /// beats the collection overload even though string is IEnumerable&lt;char&gt;, because
        /// string to string is the better conversion.
        /// </summary>
        void Print(string format, params object[] args);

        void Print(Exception exception, string format, string arg);

        /// <summary>
        /// Because format defaults to null, Print(ex) binds here rather than to Print(object):
        /// Exception is a closer match for the first argument than object.
        /// </summary>
        void Print(Exception exception, string format = null, params object[] args);


        /// <summary>
        /// Arrays and lists bind here instead of Print(object). An object[] argument also lands
        /// here with T as object, not in the params overloads, because its first parameter is a
        /// string.
        /// </summary>
        void Print<T>(IEnumerable<T> collection, Func<T, string> toString = null);

        void Print<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null);

        void Print<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Print<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);


        /// <summary>
        /// A Dictionary argument binds here rather than to the collection overload, because
        /// IDictionary&lt;T1,T2&gt; converts to IEnumerable&lt;KeyValuePair&lt;T1,T2&gt;&gt; and so
        /// is the more specific target.
        /// </summary>
        void Print<T1, T2>(IDictionary<T1, T2> collection);

        void Print<T1, T2>(string message, IDictionary<T1, T2> dictionary);

        #endregion

        #region Debug

        /// <summary>
        /// Debug, Info, Warm and Error repeat the Print overloads one for one, so the binding rules
        /// noted on Print apply to each group.
        /// </summary>
        void Debug();

        void Debug(object obj);


        void Debug(string format, string arg);

        void Debug(string format, params object[] args);


        void Debug(Exception exception, string format, string arg);

        void Debug(Exception exception, string format = null, params object[] args);


        void Debug<T>(IEnumerable<T> collection, Func<T, string> toString = null);

        void Debug<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null);

        void Debug<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Debug<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);


        void Debug<T1, T2>(IDictionary<T1, T2> collection);

        void Debug<T1, T2>(string message, IDictionary<T1, T2> dictionary);

        #endregion

        #region Info

        void Info();

        void Info(object obj);


        void Info(string format, string arg);

        void Info(string format, params object[] args);


        void Info(Exception exception, string format, string arg);

        void Info(Exception exception, string format = null, params object[] args);


        void Info<T>(IEnumerable<T> collection, Func<T, string> toString = null);

        void Info<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null);

        void Info<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Info<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Info<T1, T2>(IDictionary<T1, T2> collection);

        void Info<T1, T2>(string message, IDictionary<T1, T2> dictionary);

        #endregion

        #region Warm

        void Warm();

        void Warm(object obj);


        void Warm(string format, string arg);

        void Warm(string format, params object[] args);


        void Warm(Exception exception, string format, string arg);

        void Warm(Exception exception, string format = null, params object[] args);


        void Warm<T>(IEnumerable<T> collection, Func<T, string> toString = null);

        void Warm<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null);

        void Warm<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Warm<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Warm<T1, T2>(IDictionary<T1, T2> collection);

        void Warm<T1, T2>(string message, IDictionary<T1, T2> dictionary);

        #endregion

        #region Error

        void Error();

        void Error(object obj);


        void Error(string format, string arg);

        void Error(string format, params object[] args);


        void Error(Exception exception, string format, string arg);

        void Error(Exception exception, string format = null, params object[] args);


        void Error<T>(IEnumerable<T> collection, Func<T, string> toString = null);

        void Error<T>(string message, IEnumerable<T> collection, Func<T, string> toString = null);

        void Error<T>(Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Error<T>(string message, Exception exception, IEnumerable<T> collection, Func<T, string> toString = null);

        void Error<T1, T2>(IDictionary<T1, T2> collection);

        void Error<T1, T2>(string message, IDictionary<T1, T2> dictionary);

        /// <summary>
        /// Unlike the other Error overloads, FatalError takes only an exception and has no format,
        /// message or collection form.
        /// </summary>
        void FatalError(Exception exception);

        #endregion

        void WriteLine(string line);
    }
}
