using System;

namespace 不坑盒子2025
{
    internal static class Info
    {
        internal static string AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\QuaveRexLaoshi\\RalmeRia2025\\";
        internal static string V = "0.0.0";
    }
}
