/*
 * Sets the process DPI awareness through native calls, choosing the call by the reported Windows
 * version; it must run before any window is created.
 */
using System;
using System.Runtime.InteropServices;

namespace 不坑盒子2025
{
    internal static class Dpi
    {
        /* Function */
        [DllImport("shcore.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int SetProcessDpiAwareness(int value);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetProcessDPIAware();
        /* ReadOnly */
        private enum DPI_AWARENESS_CONTEXT
        {
            DPI_AWARENESS_CONTEXT_UNAWARE = -1,
            DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = -2,
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = -3,
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = -4
        }
        /* Method */
        internal static void SetHighDpiMode()
        {

            // Version 6.3 and later use the shcore call, and 6.1 uses the older user32 call. Any
            // other version, such as 6.2 or 5.x, matches neither branch and keeps the default
            // awareness. Both return values are ignored.
            if (Environment.OSVersion.Version >= new Version(6, 3))
            {
                //Windows 8及后续系统设置DPI感知为PER_MONITOR_AWARE
                SetProcessDpiAwareness(2); //PROCESS_PER_MONITOR_DPI_AWARE
            }
            //Windows xp以下不用处理
            else if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
            {
                //Windows 7及后续系统设置DPI感知为SYSTEM_AWARE 
                SetProcessDPIAware();
            }
        }
    }
}
