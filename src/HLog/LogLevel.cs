/*
 * Internal severity levels whose underlying values rise from None, zero, to Fatal, five.
 */
namespace HLog
{
    enum LogLevel
    {
        None,
        Debug,
        Info,
        Warm,
        Error,
        Fatal
    }
}
