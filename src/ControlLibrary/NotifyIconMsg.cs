using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace ControlLibrary
{
    public static class NotifyIconMsg
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public class NotifyIconEx : IDisposable
        {
            private readonly System.Windows.Forms.NotifyIcon _notifyIcon = new System.Windows.Forms.NotifyIcon();

            public ContextMenu ContextMenu { get; set; }

            public NotifyIconEx(Uri icon, string text, ContextMenu menu)
            {
                ContextMenu = menu;
                using (Stream stream = Application.GetResourceStream(icon).Stream)
                {
                    _notifyIcon.Icon = new System.Drawing.Icon(stream);
                }
                _notifyIcon.Text = text;
                _notifyIcon.MouseClick += NotifyIcon_MouseClick;
                _notifyIcon.Visible = true;
            }

            private void NotifyIcon_MouseClick(object? sender, System.Windows.Forms.MouseEventArgs e)
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Right)
                    return;

                ContextMenu.Placement = PlacementMode.MousePoint;
                ContextMenu.IsOpen = true;

                // the menu's window in front, so that a click elsewhere closes it
                if (PresentationSource.FromVisual(ContextMenu) is HwndSource source)
                {
                    _ = SetForegroundWindow(source.Handle);
                }
            }

            public void Dispose()
            {
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
            }
        }
    }
}
