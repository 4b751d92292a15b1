using System;
using System.Windows;
using System.Windows.Interop;

namespace DormeLor.Utils
{
    public static class WindowHelper
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;

        /// <summary>
        /// Refuses the system move command, so the window can't be dragged. The window's handle
        /// must exist.
        /// </summary>
        public static void PreventDraggingWindow(Window window)
        {
            var source = HwndSource.FromHwnd(new WindowInteropHelper(window).Handle);
            source?.AddHook(WndProc);
        }

        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND && (wParam.ToInt32() & 0xFFF0) == SC_MOVE)
            {
                handled = true;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// The top-left point that puts a window of this size in the bottom-right corner of the
        /// work area.
        /// </summary>
        public static Point GetWindowPosition(double width, double height)
        {
            var workArea = SystemParameters.WorkArea;
            return new Point(workArea.Right - width, workArea.Bottom - height);
        }
    }
}
