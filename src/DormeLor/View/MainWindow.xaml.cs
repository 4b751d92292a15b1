/*
 * Code-behind for the main window. It builds its view model with a WindowManager and a
 * DormeLorServer, and passes each Activated event on to the view model's ActivatedCommand.
 */
using DormeLor.Modules;
using DormeLor.ViewModel;
using MahApps.Metro.Controls;
using System;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            DataContext = new MainWindowViewModel(new WindowManager(), new DormeLorServer());
            InitializeComponent();
        }

        private void MetroWindow_Activated(object sender, EventArgs e)
        {
            ((MainWindowViewModel)DataContext).ActivatedCommand.Execute(null);
        }
    }
}
