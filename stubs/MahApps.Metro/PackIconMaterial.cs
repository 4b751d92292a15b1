// Stand-in for MahApps.Metro.IconPacks' PackIconMaterial: keeps the Kind it is given and draws nothing.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    public class PackIconMaterial : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconMaterialKind), typeof(PackIconMaterial));

        public PackIconMaterialKind Kind
        {
            get { return (PackIconMaterialKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }
    }
}
