/*
 * Declares a log sink that reports whether it is open, takes plain lines and fatal errors, and can
 * be flushed.
 */
namespace HLog
{
	public interface ILogConsumer
    {
        bool IsOpened { get; }

        void Open();

        void WriteLine(string message);

        void WriteFatalError(string message);

        void Flush();
    }
}
