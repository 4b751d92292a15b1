/*
 * An information window that shows a title, message and icon chosen by the caller. Its single OK
 * button closes it and leaves no result.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.IconPacks;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : MetroWindow
    {
        public MessageWindow(string title, string message, PackIconMaterialKind packIcon)
        {
            InitializeComponent();

            Title = title;
            MessageTextBlock.Text = message;
            MessageIcon.Kind = packIcon;
        }

        /// <summary>
        /// Reads and writes the text block directly, so the message can be replaced while the
        /// window is open.
        /// </summary>
        public string Message
        {
            get { return MessageTextBlock.Text; }
            set { MessageTextBlock.Text = value; }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
