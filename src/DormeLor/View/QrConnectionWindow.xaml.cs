using MahApps.Metro.Controls;
using System.Net;
using System.Windows;
using System.Windows.Input;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for QrConnectionWindow.xaml
    /// </summary>
    public partial class QrConnectionWindow : MetroWindow
    {
        public QrConnectionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text the box would hold after the input is parsed. Text that fails to parse leaves
        /// res at 0, and anything outside 1 to 65535 is rejected.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            int.TryParse(TextAfterInput((System.Windows.Controls.TextBox)sender, e.Text), out int res);
            e.Handled = res <= 0 || res > IPEndPoint.MaxPort;
        }

        /// <summary>
        /// Pastes get the same 1 to 65535 check on the text the box would hold after them.
        /// Clipboard content that is not text is not checked here.
        /// </summary>
        private void TextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.TextBox textBox &&
                e.Command == ApplicationCommands.Paste)
            {
                if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                    string text = TextAfterInput(textBox, Clipboard.GetText(TextDataFormat.Text));

                    int.TryParse(text, out int res);
                    e.Handled = res <= 0 || res > IPEndPoint.MaxPort;
                }
            }
        }

        /// <summary>
        /// The box's text with its selection replaced by the input.
        /// </summary>
        private static string TextAfterInput(System.Windows.Controls.TextBox textBox, string input)
        {
            return textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, input);
        }

        private void TextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return &&
                sender is System.Windows.Controls.TextBox textBox)
            {
                // Return pushes the text to the bound source immediately instead of waiting for
                // the binding's normal update.
                textBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty)?.UpdateSource();
            }
        }
    }
}
