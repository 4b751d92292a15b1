namespace Communication.Data
{
    /// <summary>
    /// An account by its name and login. Two accounts with the same name and login are equal.
    /// </summary>
    public class AccountDTO
    {
        public string Name { get; set; }

        public string Login { get; set; }

        public override bool Equals(object obj)
        {
            return obj is AccountDTO other && Name == other.Name && Login == other.Login;
        }

        public override int GetHashCode()
        {
            return ((Name?.GetHashCode() ?? 0) * 397) ^ (Login?.GetHashCode() ?? 0);
        }
    }
}
