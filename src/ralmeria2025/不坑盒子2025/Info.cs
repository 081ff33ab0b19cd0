/*
 * Holds the shared, mutable install path and version string that the registry entries and file
 * lookups use.
 */
using System;

namespace 不坑盒子2025
{
    internal static class Info
    {
        internal static string AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\QuaveRexLaoshi\\RalmeRia2025\\";
        internal static string Version = "0.0.0";
    }
}
