// Stand-in for MahApps.Metro.IconPacks' PackIconMaterialKind: only the icons the project passes.
namespace MahApps.Metro.IconPacks
{
    public enum PackIconMaterialKind
    {
        Alert
    }
}
