/*
 * A pop-up that lists accounts from an AccountSelectorViewModel and passes the chosen one to the
 * view model's SelectedAccountCommand. The user picks an account with a double click or Return,
 * and Escape or losing focus dismisses the window. Once the native window exists it is made
 * undraggable, and once loaded WindowHelper places it using its measured size. The Closing handler
 * and OnDeactivated share the isClosing flag so that a window already closing is not closed a
 * second time.
 */
using DormeLor.Utils;
using DormeLor.ViewModel;
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;
using HW = DormeLor.Utils.WindowHelper;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for AccountSelectorView.xaml
    /// </summary>
    public partial class AccountSelectorView : MetroWindow
    {
        /// <summary>
        /// Set by the Closing handler. OnDeactivated reads it, because closing also deactivates the
        /// window.
        /// </summary>
        private bool isClosing;

        public AccountSelectorView(AccountSelectorViewModel vm)
        {
            DataContext = vm;

            InitializeComponent();

            KeyUp += AccountSelectorView_KeyUp;
            Loaded += ValvavanWindow_Loaded;
            SourceInitialized += OnSourceInitialized;
            Closing += (sender, e) => isClosing = true;
        }

        private void AccountSelectorView_KeyUp(object sender, KeyEventArgs e)
        {
            if (Key.Escape == e.Key)
            {
                // Marked handled so no later handler acts on the key that closed the window.
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Losing focus dismisses the selector, but only while it is still visible and not already
        /// closing: closing deactivates the window too.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);
            if (IsVisible && !isClosing)
                Close();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectCurrentAccount();
        }

        private void SelectCurrentAccount()
        {
            try
            {
                // The command is found by name through reflection, so any DataContext with a
                // SelectedAccountCommand property works. A missing property or a value that is not
                // an ICommand throws, and the catch below shows that in a message box.
                var propertyInfo = DataContext.GetType().GetProperty("SelectedAccountCommand");
                var command = (ICommand)propertyInfo.GetValue(DataContext);
                if (command.CanExecute(AccountsList.SelectedItem))
                {
                    // The selector closes before the command runs. Close raises Closing first,
                    // which sets isClosing and stops OnDeactivated from closing again.
                    Close();
                    command.Execute(AccountsList.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(this, ex.Message);
            }
        }

        private void AccountsList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SelectCurrentAccount();
            }
        }

        private void AccountsList_Loaded(object sender, RoutedEventArgs e)
        {
            // Focuses the first row so Return works at once. With an empty list, or before
            // containers exist, the cast gives null and nothing is focused.
            var child = AccountsList.ItemContainerGenerator.ContainerFromIndex(0) as System.Windows.Controls.ListViewItem;
            child?.Focus();
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            HW.PreventDraggingWindow(this);
        }

        private void ValvavanWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Placement happens on Loaded because ActualWidth and ActualHeight are measured by
            // then.
            var position = HW.GetWindowPosition(ActualWidth, ActualHeight);
            Left = position.X;
            Top = position.Y;
        }
    }
}
