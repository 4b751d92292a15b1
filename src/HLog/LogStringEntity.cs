/*
 * Holds a ready-made line and returns it unchanged, with no time, level, thread or caller added.
 */
namespace HLog
{
    internal class LogStringEntity : ILogEntity
    {
        private readonly string line;

        public LogStringEntity(string line)
        {
            this.line = line;
        }

        public string GetDescription()
        {
            return line;
        }
    }
}
