namespace HLog
{
    /// <summary>
    /// Passes an already built line through unchanged, with no prefix.
    /// </summary>
    internal class LogStingEntity : ILogEntity
    {
        private readonly string line;

        public LogStingEntity(string line)
        {
            this.line = line;
        }

        public string GetDescription()
        {
            return line;
        }
    }
}
