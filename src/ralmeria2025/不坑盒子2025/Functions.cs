/*
 * Installer helpers that check for the WebView2 runtime and, if it is missing, run a bundled setup
 * elevated. They also close running Office and WPS processes once the user confirms, and launch an
 * older release's uninstall script. All helpers except CloseOffice catch exceptions and report
 * failure as false or as an entry in Error.Errors. The setup file is looked up under Info.AppPath,
 * so that path must be settled first.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using AntdUI;
using System.Threading;

namespace 不坑盒子2025
{
    internal static class Functions
    {
        // 检查 WebView2 是否已安装，如果未安装则安装
        internal static bool IsInstallEdge()
        {
            try
            {
                bool isWebView2Installed = CheckWebView2Installation();

                if (!isWebView2Installed)
                {
                    // The result is the installer's outcome, so true means the runtime was already
                    // present or the setup exited with code 0.
                    return InstallWebView2();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private static bool CheckWebView2Installation()
        {
            try
            {
                bool isWebView2Installed = false;

                // The 32-bit redirect location is tried first. OpenSubKey returns null for a
                // missing key rather than throwing.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}"))
                {
                    isWebView2Installed = key != null;
                }

                // 在32位应用程序上运行，或者没有 Wow6432Node 项
                if (!isWebView2Installed)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}"))
                    {
                        isWebView2Installed = key != null;
                    }
                }

                return isWebView2Installed;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private static bool InstallWebView2()
        {
            try
            {
                // 合并安装程序路径
                string installerPath = Path.Combine(Info.AppPath, "MicrosoftEdgeWebview2Setup.exe");

                // 检查安装程序是否存在
                if (!File.Exists(installerPath))
                {
                    MessageBox.Show("未找到WebView2安装程序，请检查程序完整性。", "提示");
                    return false;
                }

                // 启动安装程序进程
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = installerPath,
                    UseShellExecute = true,
                    Verb = "runas"
                };

                // Process.Start can return null when no new process is started, and that counts as
                // failure. WaitForExit blocks the calling UI thread until setup finishes.
                using (Process process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        process.WaitForExit();
                        return process.ExitCode == 0; // 如果退出码为 0，则安装成功
                    }
                }

                return false;
            }
            catch (Exception)
            {
                // A declined elevation prompt surfaces as an exception and also ends here as
                // false.
                return false;
            }
        }



        internal static bool CloseOffice()
        {
            // These are process names without the .exe extension, which is the form
            // GetProcessesByName expects.
            string[] officeProcesses = { "winword", "excel", "POWERPNT", "wps", "et", "wpp" };
            var isStart = 0;
            foreach (var office in officeProcesses)
            {
                Process[] processes = Process.GetProcessesByName(office);
                if (processes.Length > 0)
                {
                    isStart = 1;
                }
            }
            // One dialog covers all matching processes. OK kills every match, and Cancel returns
            // false so the caller aborts the install.
            if (isStart > 0)
            {
                DialogResult result = MessageBox.Show("Office或WPS还在运行，点【确定】将为你强制彻底退出Office和WPS全部窗口，请确保文件已经保存。", "重要提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    foreach (var office in officeProcesses)
                    {
                        // Processes are queried again here, so one started while the dialog was
                        // open is also killed. A 100 ms pause follows each kill.
                        Process[] processes = Process.GetProcessesByName(office);
                        foreach (var process in processes)
                        {
                            process.Kill();
                            Thread.Sleep(100);
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // If no Office or WPS process is running, this counts as success without asking the
            // user.
            return true;
        }
        internal static void RemoveOldReg()
        {
            try
            {
                // Registry.GetValue gives null when the old uninstall key or its value is absent,
                // and then no script is launched.
                string oldinstallpath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\RalmeRia", "InstallLocation", null);
                if (oldinstallpath != null)
                {
                    // The script path is the stored location plus _uninstall.bat with no separator
                    // added, so C:\X\ becomes C:\X\_uninstall.bat.
                    System.Diagnostics.Process.Start(oldinstallpath + "_uninstall.bat");
                    return;
                }
            }
            catch (Exception)
            {
                // 处理异常，记录错误
                Error.AddError("删除旧版插件时发生错误");
            }
        }
    }
}
