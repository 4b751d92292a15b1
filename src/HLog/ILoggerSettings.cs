/*
 * Declares settings that pick the logger type, switch logging on or off, and give a log directory.
 */
namespace HLog
{
    public interface ILoggerSettings
    {
        TypeLogger TypeLogger { get; }

        bool IsEnabled { get; set; }

        string LogDirectory { get; }
    }
}
