/*
 * A plain WPF window, not a MetroWindow, that shows a wait indicator. It is made undraggable once
 * its native window exists, and after layout WindowHelper places it.
 */
using DormeLor.Utils;
using System;
using System.Windows;

namespace DormeLor.View
{
    /// <summary>
    /// Interaction logic for WaitView.xaml
    /// </summary>
    public partial class WaitView : Window
    {
        public WaitView()
        {
            InitializeComponent();
            Loaded += ValvavanWindow_Loaded;
            SourceInitialized += OnSourceInitialized;
        }

        /// <summary>
        /// SourceInitialized is raised once the window's native handle has been created.
        /// </summary>
        private void OnSourceInitialized(object sender, EventArgs e)
        {
            WindowHelper.PreventDraggingWindow(this);
        }

        /// <summary>
        /// Placement waits for Loaded, when the measured width and height are available.
        /// </summary>
        private void ValvavanWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var position = WindowHelper.GetWindowPosition(ActualWidth, ActualHeight);
            Left = position.X;
            Top = position.Y;
        }
    }
}
