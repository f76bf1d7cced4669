using System;
using System.Runtime.InteropServices;

namespace ControlLibrary
{
    public static class Win32API
    {
        public static readonly IntPtr DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = new IntPtr(-4);

        public enum ShowWindowCommands
        {
            SW_SHOWMINNOACTIVE = 7,
        }

        [DllImport("user32.dll")]
        public static extern bool SetProcessDpiAwarenessContext(IntPtr value);
    }
}
