// Stand-in for MahApps.Metro's IDialogCoordinator: the project holds one and calls no member of it.
namespace MahApps.Metro.Controls.Dialogs
{
    public interface IDialogCoordinator
    {
    }
}
