/*
 * Shows an update screen bound to an IUpdateWindowViewModel, and the Cancel button closes it. The
 * Closed handler disposes the view model, so a window and its view model serve a single showing.
 */
using DormeLor.ViewModel;
using MahApps.Metro.Controls;
using System;
using System.Windows;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : MetroWindow
    {
        public UpdateWindow(IUpdateWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            IUpdateWindowViewModel vm = DataContext as IUpdateWindowViewModel;
            vm.Dispose();
        }
    }
}
