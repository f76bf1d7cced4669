using System;
using System.Runtime.InteropServices;

namespace StopSleeping
{
    internal static class Suppresses
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint MOUSEEVENTF_MOVE = 0x0001;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);

        // true: the PC does not sleep; false: sleep is the system's again
        public static void Saver(bool fStop)
        {
            _ = SetThreadExecutionState(fStop ? (ES_CONTINUOUS | ES_SYSTEM_REQUIRED) : ES_CONTINUOUS);
        }

        // display-off, and a zero-distance mouse move for the screen saver
        public static void Display()
        {
            _ = SetThreadExecutionState(ES_DISPLAY_REQUIRED);
            mouse_event(MOUSEEVENTF_MOVE, 0, 0, 0, UIntPtr.Zero);
        }
    }
}
