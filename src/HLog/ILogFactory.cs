/*
 * Declares a factory whose only job is producing ILogger instances.
 */
namespace HLog
{
    public interface ILogFactory
    {
        ILogger CreateLogger();
    }
}
