/*
 * Sends log text straight to standard output: ordinary lines get a "##### " prefix and fatal
 * errors "FE__##### ". Open only sets IsOpened, and Flush does nothing.
 */
using System;

namespace HLog
{
	internal class ConsoleLog : ILogConsumer
	{
        public bool IsOpened { get; private set; }

        public void Flush()
        {
        }

        public void Open()
        {
            IsOpened = true;
        }

        public void WriteFatalError(string message)
        {
            Console.WriteLine("FE__##### " + message);
        }

        public void WriteLine(string message)
        {
            Console.WriteLine("##### " + message);
        }
    }
}
