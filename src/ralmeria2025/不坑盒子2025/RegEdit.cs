/*
 * Reads and writes this app's per-user uninstall registry entry, and provides general helpers that
 * delete a key tree or a single value. The entry's paths are built from Info.AppPath, and reading
 * the entry back writes Info.AppPath, so both stay tied to the same folder.
 */
using System;
using Microsoft.Win32;

namespace 不坑盒子2025
{
    internal class RegEdit
    {
        internal static bool GetInstalled()
        {
            // A missing key or value gives null, which means not installed. The entry lives under
            // HKCU, so it is per user and needs no elevation.
            var installLocation = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\RalmeRia2025", "InstallLocation", null);
            if (installLocation != null)
            {
                Info.AppPath = installLocation;
                return true;
            }
            else
            {
                return false;
            }
        }
        public static void AddUninstallRegistryKey()
        {
            try
            {
                // 定义注册表路径
                string uninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                string subKey = "RalmeRia2025";

                // 打开或创建注册表项
                using (RegistryKey baseKey = Registry.CurrentUser.CreateSubKey(uninstallKeyPath + "\\" + subKey))
                {
                    baseKey.SetValue("DisplayName", "不坑盒子2025");
                    baseKey.SetValue("DisplayIcon", Info.AppPath + "logo.ico");
                    baseKey.SetValue("Publisher", "不坑老师");
                    baseKey.SetValue("UninstallString", Info.AppPath + "_uninstall.bat");
                    baseKey.SetValue("InstallLocation", Info.AppPath);
                    baseKey.SetValue("DisplayVersion", Info.Version);
                    // An int argument is stored as a DWORD value.
                    baseKey.SetValue("EstimatedSize", 28045);
                    baseKey.SetValue("URLInfoAbout", "https://www.officebox.example");
                }
            }
            catch (Exception ex)
            {
                Error.AddError("添加插件到程序列表失败，会影响更新和卸载");
                Console.WriteLine("发生错误：" + ex.Message);
            }
        }
        internal static void DeleteRegistryKey(RegistryKey baseKey, string subKeyPath)
        {
            // subKeyPath is relative to SOFTWARE under the given root. The existence check keeps
            // DeleteSubKeyTree from throwing on a missing key.
            using (RegistryKey softwareKey = baseKey.OpenSubKey(@"SOFTWARE", true))
            {
                if (softwareKey != null && softwareKey.OpenSubKey(subKeyPath, true) != null)
                {
                    softwareKey.DeleteSubKeyTree(subKeyPath);
                }
            }
        }
        internal static void DeleteRegistryValue(RegistryKey baseKey, string subKeyPath, string valueName)
        {
            using (RegistryKey key = baseKey.OpenSubKey(subKeyPath, true))
            {
                if (key != null)
                {

                    // Passing false makes a missing value a no-op instead of an exception; a
                    // missing key is already skipped above.
                    key.DeleteValue(valueName, false);
                }
            }
        }
    }
}
