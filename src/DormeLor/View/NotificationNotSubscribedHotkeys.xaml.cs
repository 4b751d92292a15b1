/*
 * A notice window whose text is fixed in its XAML. The caller chooses only the icon, and the
 * single button closes the window.
 */
using System.Windows;
using MahApps.Metro.Controls;
using MahApps.Metro.IconPacks;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for NotificationNotSubscribedHotkeys.xaml
    /// </summary>
    public partial class NotificationNotSubscribedHotkeys : MetroWindow
    {
        public NotificationNotSubscribedHotkeys(PackIconMaterialKind packIcon)
        {
            InitializeComponent();
            MessageIcon.Kind = packIcon;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
