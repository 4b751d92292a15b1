/*
 * Builds the text of log records. LogEntity produces the header: the time to the millisecond, the
 * padded level, the managed thread id and the calling Type.Method, ending in a period.
 * LogCollectionEntity extends LogFormatEntity by appending a bracketed, comma-separated item list
 * after the formatted message and exception. For async code the caller is traced from the state
 * machine back to the method that declares it, so records name the method that was written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace HLog
{
    internal class LogCollectionEntity<T> : LogFormatEntity
    {
        protected IEnumerable<T> collection;
        protected Func<T, string> toString;

        public LogCollectionEntity(LogLevel logLevel, DateTime dateTime, Thread thread, StackFrame stackFrame, Exception exception, IEnumerable<T> collection, Func<T, string> toString, string format, params object[] args) :
            base(logLevel, dateTime, thread, stackFrame, exception, format, args)
        {
            this.collection = collection;
            this.toString = toString;
        }

        public override string GetDescription()
        {
            // A null toString falls back to string.Join's own conversion, which writes null items
            // as empty text. A null collection throws here, outside the catch in LogFormatEntity.
            var text = toString != null
                ? string.Join(", ", collection.Select(toString))
                : string.Join(", ", collection);
            // The list follows the message and any exception text. For example, format "ids" with
            // items 1 and 2 at Info gives "12:00:00.000 INFO  [5](C.M) - ids [1, 2]."
            return new StringBuilder(base.GetDescription())
                .Append(" ")
                .Append('[')
                .Append(text)
                .Append(']')
                .Append('.')
                .ToString();
        }
    }

    internal class LogEntity : ILogEntity
    {
        protected readonly LogLevel logLevel;
        protected readonly DateTime dateTime;
        protected readonly Thread thread;
        /// <summary>
        /// Frame of the caller; its method supplies the Type.Method context shown in parentheses.
        /// </summary>
        protected readonly StackFrame stackFrame;

        public LogEntity(LogLevel logLevel, DateTime dateTime, Thread thread, StackFrame stackFrame)
        {
            this.logLevel = logLevel;
            this.dateTime = dateTime;
            this.thread = thread;
            this.stackFrame = stackFrame;
        }

        public virtual string GetDescription()
        {
            // The time has no date part. The level is padded to five characters, so Info gives "
            // INFO " and Error gives " ERROR". LogLevel.None leaves level null, so the header has
            // no level column, e.g. "12:00:00.000 [5](C.M)."
            var time = dateTime.ToString("HH:mm:ss.fff");
            string level = null;
            var context = GetMethodContextName(stackFrame.GetMethod()) ?? "";
            if (logLevel != LogLevel.None)
            {
                level = $" {logLevel.ToString().ToUpper(),-5}";
            }
            // The trailing period ends a bare record; subclasses trim it with TrimEnd before
            // appending their own text.
            return $"{time}{level} [{thread.ManagedThreadId}]({context}).";
        }

        /// <summary>
        /// Frames inside an async method report a method of the nested state machine type. This
        /// finds the method of the enclosing class whose AsyncStateMachineAttribute names that
        /// type, so the log reads e.g. "Repo.Load" instead of a state machine member. Single throws
        /// if no method, or more than one, matches.
        /// </summary>
        private string GetMethodContextName(MethodBase method)
        {
            if (method.DeclaringType.GetInterfaces().Any(i => i == typeof(IAsyncStateMachine)))
            {
                var generatedType = method.DeclaringType;
                var original = generatedType.DeclaringType.GetMethods(BindingFlags.Static
                    | BindingFlags.Public
                    | BindingFlags.NonPublic
                    | BindingFlags.Instance
                    | BindingFlags.DeclaredOnly)
                    .Single(m => m.GetCustomAttribute<AsyncStateMachineAttribute>()?.StateMachineType == generatedType);
                return original.DeclaringType.Name + "." + original.Name;
            }
            else
            {
                // Type names are unqualified, so classes with the same name in different
                // namespaces print the same context.
                return method.DeclaringType.Name + "." + method.Name;
            }
        }
    }
}
