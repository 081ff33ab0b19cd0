/*
 * Entry point that sets DPI awareness and the WinForms rendering defaults before any window
 * exists, then runs the installer window until it closes.
 */
using System;
using System.Windows.Forms;

namespace 不坑盒子2025
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Dpi.SetHighDpiMode();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Index());
        }
    }
}
