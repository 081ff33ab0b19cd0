// Replacement for AntdUI's ITask (AntdUI is not served here): runs an action on a background thread.
using System;
using System.Threading;

namespace AntdUI
{
    public static class ITask
    {
        public static void Run(Action action)
        {
            new Thread(() => action()) { IsBackground = true }.Start();
        }
    }
}
