/*
 * Shows an error as a modal MessageWindow with the Error title and an alert icon.
 */
using DormeLor.Resources;
using DormeLor.View;
using MahApps.Metro.IconPacks;

namespace DormeLor.Modules
{
    public class WindowManager : IWindowManager
    {
        public void ShowError(string message)
        {
            // ShowDialog blocks the caller until the window closes.
            new MessageWindow(Strings.Error, message, PackIconMaterialKind.Alert).ShowDialog();
        }
    }
}
