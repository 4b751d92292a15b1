using MahApps.Metro.Controls;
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
        /// Each text input is parsed on its own. Text that fails to parse leaves res at 0, and
        /// anything outside 1 to 65535 is rejected.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            int.TryParse(e.Text, out int res);
            e.Handled = res <= 0 || res > 65535;
        }

        /// <summary>
        /// Pastes get the same 1 to 65535 check. Clipboard content that is not text is not checked
        /// here.
        /// </summary>
        private void TextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.TextBox &&
                e.Command == ApplicationCommands.Paste)
            {
                if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                    string text = Clipboard.GetText(TextDataFormat.Text);

                    int.TryParse(text, out int res);
                    e.Handled = res <= 0 || res > 65535;
                }
            }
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
