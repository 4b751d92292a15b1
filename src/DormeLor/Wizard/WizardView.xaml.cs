/*
 * Hosts the wizard for a WizardViewModel. The close button closes the window, closing disposes the
 * view model when it implements IDisposable, and after the first render the resize border is set
 * to a fixed thickness.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Shell;

namespace DormeLor.Wizard
{
    public partial class WizardView : MahApps.Metro.Controls.MetroWindow
    {
        public WizardView(WizardViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            // Dispose ViewModel
            (DataContext as IDisposable)?.Dispose();
        }

        private void MetroWindow_ContentRendered(object sender, EventArgs e)
        {
            // The current WindowChrome is read, changed and set back, so that a resize border 2
            // device-independent units wide sits on each side.
            var windowChrome = WindowChrome.GetWindowChrome(this);
            windowChrome.ResizeBorderThickness = new Thickness(2);
            WindowChrome.SetWindowChrome(this, windowChrome);
        }
    }
}
