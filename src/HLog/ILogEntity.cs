/*
 * Declares a log record that turns itself into its output text on request.
 */
namespace HLog
{
    public interface ILogEntity
    {
        string GetDescription();
    }
}
