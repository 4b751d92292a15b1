/*
 * Renders a record for a single object: the header loses its trailing period and gains " - ", the
 * object's text and a period, e.g. "...(C.M) - 42.", with null shown as NULL.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace HLog
{
    internal class LogObjEntity : LogEntity
    {
        protected readonly object obj;

        public LogObjEntity(LogLevel logLevel, DateTime dateTime, Thread thread, StackFrame stackFrame, object obj) :
            base(logLevel, dateTime, thread, stackFrame)
        {
            this.obj = obj;
        }

        public override string GetDescription()
        {
            return $"{base.GetDescription().TrimEnd('.')} - {obj ?? "NULL"}.";
        }
    }
}
