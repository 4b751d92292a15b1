// Stand-in for MahApps.Metro's MetroWindow: a plain WPF Window with none of the Metro styling.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
