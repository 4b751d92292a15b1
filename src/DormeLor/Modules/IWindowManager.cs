/*
 * Shows an error message; MainWindowViewModel receives an implementation.
 */
namespace DormeLor.Modules
{
    public interface IWindowManager
    {
        void ShowError(string message);
    }
}
