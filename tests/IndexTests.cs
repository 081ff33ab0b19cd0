/*
 * Drives the real program through its entry point and checks the Index window, the registry and
 * the Error log. RunProgram hooks Application.Idle once, invokes the entry point and runs each job
 * once the window is up. Every job closes the window so that the entry point returns, and a job
 * that throws has the window closed before its exception is rethrown. xUnit builds and disposes
 * this class for each test, so Dispose deletes the uninstall and WebView2 keys a test may have
 * written and restores Info.AppPath and the Error log, keeping the tests independent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace 不坑盒子2025
{
    public class IndexTests : IDisposable
    {
        private const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string WebView2 = @"SOFTWARE\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
        /// <summary>
        /// Read once for the class so that Dispose can put Info.AppPath back after a test that sets
        /// it or lets the program change it.
        /// </summary>
        private static readonly string DefaultPath = Info.AppPath;

        public void Dispose()
        {
            // The false argument makes a missing key no error, so this works whichever keys the
            // test created.
            Registry.CurrentUser.DeleteSubKeyTree(Uninstall + "RalmeRia2025", false);
            Registry.CurrentUser.DeleteSubKeyTree(Uninstall + "RalmeRia", false);
            Registry.LocalMachine.DeleteSubKeyTree(WebView2, false);
            Info.AppPath = DefaultPath;
            Error.ClearError();
        }

        // Runs Program.Main and hands `job` the window once it is shown; the window is closed after a failure
        private static void RunProgram(Action<Index> job)
        {
            Exception failure = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle fires again each time the queue empties, so the handler unhooks itself
                // first and the job runs only once.
                Application.Idle -= idle;
                // The window is found by its Name, Index, among the forms that are open.
                var index = (Index)Application.OpenForms["Index"];
                try
                {
                    job(index);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    // Closing the window lets the entry point return, so the failure is rethrown
                    // below instead of leaving the loop running.
                    index.Close();
                }
            };
            Application.Idle += idle;
            // Invoked with no arguments; it returns only after the jobs close the window, and an
            // exception thrown inside it comes out wrapped by Invoke.
            typeof(Index).Assembly.EntryPoint.Invoke(null, null);
            if (failure != null)
            {
                throw new Exception("job failed", failure);
            }
        }

        private static void SetInstalled(string location)
        {
            // Registry.SetValue creates the RalmeRia2025 key if it is missing; this
            // InstallLocation value is what marks the program as installed in the tests below.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Uninstall + "RalmeRia2025", "InstallLocation", location);
        }

        [Fact]
        public void StartShowsTheWindowNotInstalled()
        {
            RunProgram(index =>
            {
                Assert.Equal("不坑盒子2025", index.Text);
                Assert.Equal(new System.Drawing.Size(600, 400), index.Size);
                Assert.Equal("不坑盒子", index.Controls["label1"].Text);
                Assert.Equal("0.0.0", index.Controls["tag1"].Text);
                Assert.Equal(DefaultPath, index.Controls["input1"].Text);
                Assert.Equal("选择", ((AntdUI.Input)index.Controls["input1"]).SuffixText);
                Assert.Equal("安装", index.Controls["InstallButton"].Text);
                // With no install key, removing has nothing to act on and stays disabled.
                Assert.False(index.Controls["RemoveButton"].Enabled);
                index.Close();
            });
        }

        [Fact]
        public void AlreadyInstalledShowsUpdateAndUninstall()
        {
            SetInstalled("/tmp/installed\\RalmeRia2025\\");
            RunProgram(index =>
            {
                Assert.Equal("更新", index.Controls["InstallButton"].Text);
                Assert.True(index.Controls["RemoveButton"].Enabled);
                Assert.Equal("/tmp/installed\\RalmeRia2025\\", index.Controls["input1"].Text);
                index.Close();
            });
            // The program copies the registered location into Info.AppPath, not just into the text
            // box.
            Assert.Equal("/tmp/installed\\RalmeRia2025\\", Info.AppPath);
        }

        [Fact]
        public void CloseButtonEndsTheProgram()
        {
            Index shown = null;
            RunProgram(index =>
            {
                shown = index;
                ((Button)index.Controls["CloseButton"]).PerformClick();
                // PerformClick runs the handler at once, so the window is already disposed when
                // the click returns.
                Assert.True(index.IsDisposed);
            });
            Assert.True(shown.IsDisposed);
        }

        [Fact]
        public void DragReachesTheUser32StandIn()
        {
            // OnMouseDown is protected, so it is reached by reflection; the test passes if the
            // left press at (100, 100) throws nothing.
            var mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            RunProgram(index =>
            {
                mouseDown.Invoke(index, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0) });
                index.Close();
            });
        }

        [Fact]
        public void InstallRegistersTheChosenPath()
        {
            // An empty WebView2 key is enough for installing to go ahead; Dispose removes it.
            Registry.LocalMachine.CreateSubKey(WebView2).Dispose();
            Info.AppPath = "/tmp/chosen\\RalmeRia2025\\";
            RunProgram(index =>
            {
                ((Button)index.Controls["InstallButton"]).PerformClick();
                // The progress bar shows as soon as install starts.
                Assert.True(index.Controls["progress1"].Visible);
                index.Close();
            });
            using (var key = Registry.CurrentUser.OpenSubKey(Uninstall + "RalmeRia2025"))
            {
                Assert.Equal("/tmp/chosen\\RalmeRia2025\\", key.GetValue("InstallLocation"));
                // UninstallString is InstallLocation with _uninstall.bat appended.
                Assert.Equal("/tmp/chosen\\RalmeRia2025\\_uninstall.bat", key.GetValue("UninstallString"));
                Assert.Equal(Info.Version, key.GetValue("DisplayVersion"));
            }
            Assert.Empty(Error.Errors);
        }

        [Fact]
        public void InstallStopsWhenOfficeIsLeftRunning()
        {
            var wps = Path.Combine(Path.GetTempPath(), "wps");
            // A copy of sleep named wps gives a running process of that name for 60 seconds while
            // install is tried.
            File.Copy("/bin/sleep", wps, true);
            using (var office = System.Diagnostics.Process.Start(wps, "60"))
            // the timer answers the 重要提示 dialog, and any dialog after it, with 取消
            using (var cancel = new Timer { Interval = 200 })
            {
                cancel.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // The first open form that is not Index is the dialog, and setting its
                        // DialogResult closes it.
                        if (form is Index == false)
                        {
                            form.DialogResult = DialogResult.Cancel;
                            break;
                        }
                    }
                };
                try
                {
                    RunProgram(index =>
                    {
                        cancel.Start();
                        ((Button)index.Controls["InstallButton"]).PerformClick();
                        // Cancelling the warning stops the install before the progress bar is
                        // shown.
                        Assert.False(index.Controls["progress1"].Visible);
                        index.Close();
                    });
                    // The program leaves the process running instead of ending it.
                    Assert.False(office.HasExited);
                }
                finally
                {
                    // Kill sits in finally so that the process never outlives a failed assertion.
                    office.Kill();
                }
            }
            // No uninstall key was written, so nothing was registered.
            Assert.Null(Registry.CurrentUser.OpenSubKey(Uninstall + "RalmeRia2025"));
        }

        [Fact]
        public void OldVersionThatCannotBeRemovedIsAnError()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Uninstall + "RalmeRia", "InstallLocation", "/nonexistent\\RalmeRia\\");
            // Called directly with no window: the old key points at a folder that does not exist,
            // so removing it records an error.
            Functions.RemoveOldReg();
            Assert.Equal("删除旧版插件时发生错误", Error.GetErrorMessages());
        }

        [Fact]
        public void UninstallStartsTheShellWithTheUninstaller()
        {
            var stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            // The stubs folder four levels above the output directory goes first on PATH, so the
            // shell the uninstall starts is looked up there before the system one.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            SetInstalled("/tmp/installed\\RalmeRia2025\\");
            RunProgram(index =>
            {
                ((Button)index.Controls["RemoveButton"]).PerformClick();
                index.Close();
            });
        }
    }
}
