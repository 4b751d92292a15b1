/*
 * A yes/no dialog whose title, message and icon come from the caller. The OK and Cancel buttons
 * report the answer through DialogResult.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.IconPacks;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for ConfirmationWindow.xaml
    /// </summary>
    public partial class ConfirmationWindow : MetroWindow
    {
        public ConfirmationWindow(string title, string message, PackIconMaterialKind packIcon)
        {
            InitializeComponent();

            Title = title;
            MessageTextBlock.Text = message;
            MessageIcon.Kind = packIcon;
        }

        /// <summary>
        /// Reads and writes the text block directly, so the caller can change the message after
        /// construction.
        /// </summary>
        public string Message
        {
            get { return MessageTextBlock.Text; }
            set { MessageTextBlock.Text = value; }
        }

        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            // When the window is shown with ShowDialog, setting DialogResult closes it and becomes
            // ShowDialog's return value.
            DialogResult = true;
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
