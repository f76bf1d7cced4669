using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace ControlLibrary
{
    public static class DpiHelper
    {
        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hwnd);

        public static float GetDisplayScaleFactor(IntPtr hwnd)
        {
            uint dpi = GetDpiForWindow(hwnd);
            return (dpi == 0) ? 1.0f : dpi / 96.0f;
        }

        // the primary screen's work area in pixels
        public static Rect GetPrimaryScreen()
        {
            System.Drawing.Rectangle rc = System.Windows.Forms.Screen.PrimaryScreen!.WorkingArea;
            return new Rect(rc.Left, rc.Top, rc.Width, rc.Height);
        }
    }
}
