/*
 * An empty class; MainWindow creates one for MainWindowViewModel.
 */
namespace DormeLor.Modules
{
    public class DormeLorServer
    {
    }
}
