using DormeLor.Resources;

namespace DormeLor.Utils
{
    /// <summary>
    /// Looks up a string of Resources/Strings by its key.
    /// </summary>
    public static class L
    {
        public static string Get(string key)
        {
            return Strings.ResourceManager.GetString(key, Strings.Culture);
        }
    }
}
