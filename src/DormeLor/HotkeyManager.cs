namespace DormeLor
{
    public class HotkeyManager
    {
        /// <summary>
        /// The actions a hotkey can trigger. Each has the string "Shortcut." plus its name.
        /// </summary>
        public enum Shortcut
        {
            InputLogin,
            InputPassword,
            InputOtp,
            InputDefaultPassword,
            AddNewPassword
        }
    }
}
