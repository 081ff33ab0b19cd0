/*
 * Main installer window, pinned at 600×400 and draggable from any point in its client area. It
 * shows the install folder and drives install and uninstall. On load it asks RegEdit whether an
 * install is already registered, which also replaces Info.AppPath with the stored location. The
 * install button runs the Functions and RegEdit steps in order, shows any errors collected in
 * Error, then plays a timed progress animation on a background task.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Threading;
using System.Drawing;

namespace 不坑盒子2025
{
    public class Index : AntdUI.Window
    {
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public Index()
        {
            this.MouseDown += new MouseEventHandler(Index_MouseDown);
            InitializeComponent();
        }
        private void Index_MouseDown(object sender, MouseEventArgs e)
        {
            // When the form is hosted as a child control, it must not start a window drag.
            if (TopLevel == false)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending a non-client button-down with a caption hit
                // makes Windows run its own move loop, so a press anywhere drags the form.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, (IntPtr)HTCAPTION, IntPtr.Zero);
            }
        }


        private void Index_Load(object sender, EventArgs e)
        {
            // GetInstalled also overwrites Info.AppPath, so input1 below shows the registered
            // location instead of the default.
            if (RegEdit.GetInstalled())
            {
                InstallButton.Text = "更新";
                RemoveButton.Enabled = true;
            }
            //初始化目录
            input1.Text = Info.AppPath;
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InstallButton_Click(object sender, EventArgs e)
        {
            // Office must be closed before any other step, and choosing Cancel aborts the whole
            // install.
            if (Functions.CloseOffice() == false)
            {
                return;
            }
            #region 清理原版
            Functions.RemoveOldReg();
            #endregion
            Functions.IsInstallEdge();
            RegEdit.AddUninstallRegistryKey();
            // Errors from the old-version cleanup and the registry write are shown together, then
            // cleared so the next click starts fresh.
            if (Error.Errors.Count > 0)
            {
                MessageBox.Show(Error.GetErrorMessages(), "提示");
                Error.ClearError();
            }
            #region 开始安装
            progress1.Visible = true;
            progress1.Value = 0.0f;
            AntdUI.ITask.Run(() =>
            {
                while (true)
                {
                    try
                    {
                        // Each step adds 0.001 every 10 ms, so it takes about 1000 steps, roughly
                        // 10 s, to reach 1.0. The bar then holds for one second and drops to 0.5.
                        // Any exception ends the loop.
                        progress1.Value += 0.001f;
                        if (progress1.Value >= 1.0f)
                        {
                            Thread.Sleep(1000);
                            progress1.Value = 0.5f;
                            return;
                        }
                        Thread.Sleep(10);
                    }
                    catch
                    {
                        break;
                    }

                }
            });
            #endregion
        }

        private void input1_SuffixClick(object sender, MouseEventArgs e)
        {
            using (var dialog = new FolderBrowserDialog()) // 获取文件夹路径
            {
                if (dialog.ShowDialog() == DialogResult.OK)//判断是否选择了确定按钮
                {
                    string chuanjianlujing = dialog.SelectedPath;
                    // A path containing a space is rejected, and Info.AppPath keeps its previous
                    // value.
                    if (chuanjianlujing.IndexOf(" ") >= 0)
                    {
                        MessageBox.Show("安装路径中不能包含空格，请重新选择！");
                        return;
                    }
                    // A fixed subfolder is appended and doubled backslashes are collapsed. For
                    // example, D:\ becomes D:\\RalmeRia2025\ and then D:\RalmeRia2025\, while
                    // D:\Tools gives D:\Tools\RalmeRia2025\.
                    Info.AppPath = chuanjianlujing + "\\RalmeRia2025\\";
                    Info.AppPath = Info.AppPath.Replace("\\\\", "\\");
                    input1.Text = Info.AppPath;
                }
            }
        }

        private void input1_TextChanged(object sender, EventArgs e)
        {

        }

        private void RemoveButton_Click(object sender, System.EventArgs e)
        {
            // No separator is added, so with the default path this opens
            // ...\RalmeRia2025\_uninstall.bat through Explorer.
            string batFilePath = Info.AppPath + "_uninstall.bat";
            Process.Start("explorer.exe", batFilePath);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// RemoveButton starts disabled until Index_Load finds an install. progress1 starts hidden
        /// and, when shown, overlaps the two action buttons. Equal minimum and maximum sizes plus
        /// Resizable false keep the window at 600×400.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new AntdUI.Label();
            this.label2 = new AntdUI.Label();
            this.tag1 = new AntdUI.Tag();
            this.CloseButton = new AntdUI.Button();
            this.InstallButton = new AntdUI.Button();
            this.RemoveButton = new AntdUI.Button();
            this.label3 = new AntdUI.Label();
            this.input1 = new AntdUI.Input();
            this.progress1 = new AntdUI.Progress();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(214, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(156, 44);
            this.label1.TabIndex = 0;
            this.label1.Text = "不坑盒子";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.label2.Location = new System.Drawing.Point(68, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(449, 44);
            this.label2.TabIndex = 1;
            this.label2.Text = "一款支持MicroSoft Office 和 WPS Offce三件套的高效办公插件。";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // tag1
            // 
            this.tag1.Location = new System.Drawing.Point(255, 99);
            this.tag1.Name = "tag1";
            this.tag1.Size = new System.Drawing.Size(75, 23);
            this.tag1.TabIndex = 2;
            this.tag1.Text = "0.0.0";
            this.tag1.Type = AntdUI.TTypeMini.Success;
            // 
            // CloseButton
            // 
            this.CloseButton.ForeColor = System.Drawing.Color.FromArgb(255, 87, 34);
            this.CloseButton.IconSize = new System.Drawing.Size(24, 24);
            this.CloseButton.IconSvg = "PoweroffOutlined";
            this.CloseButton.Location = new System.Drawing.Point(558, 12);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Radius = 15;
            this.CloseButton.Shape = AntdUI.TShape.Round;
            this.CloseButton.Size = new System.Drawing.Size(30, 30);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // InstallButton
            // 
            this.InstallButton.Font = new System.Drawing.Font("人教拼音体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstallButton.Location = new System.Drawing.Point(114, 277);
            this.InstallButton.Name = "InstallButton";
            this.InstallButton.Size = new System.Drawing.Size(150, 50);
            this.InstallButton.TabIndex = 4;
            this.InstallButton.Text = "安装";
            this.InstallButton.Type = AntdUI.TTypeMini.Success;
            this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Enabled = false;
            this.RemoveButton.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoveButton.Location = new System.Drawing.Point(316, 277);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(150, 50);
            this.RemoveButton.TabIndex = 5;
            this.RemoveButton.Text = "彻底卸载";
            this.RemoveButton.Type = AntdUI.TTypeMini.Error;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.label3.Location = new System.Drawing.Point(68, 213);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 44);
            this.label3.TabIndex = 6;
            this.label3.Text = "安装路径";
            // 
            // input1
            // 
            this.input1.Location = new System.Drawing.Point(154, 213);
            this.input1.Name = "input1";
            this.input1.PrefixSvg = "";
            this.input1.PrefixText = "";
            this.input1.Size = new System.Drawing.Size(300, 40);
            this.input1.SuffixSvg = "";
            this.input1.SuffixText = "选择";
            this.input1.TabIndex = 7;
            this.input1.SuffixClick += new System.Windows.Forms.MouseEventHandler(this.input1_SuffixClick);
            this.input1.TextChanged += new System.EventHandler(this.input1_TextChanged);
            // 
            // progress1
            // 
            this.progress1.ContainerControl = this;
            this.progress1.Location = new System.Drawing.Point(68, 263);
            this.progress1.Name = "progress1";
            this.progress1.Size = new System.Drawing.Size(449, 85);
            this.progress1.TabIndex = 8;
            this.progress1.Text = "progress1";
            this.progress1.Visible = false;
            // 
            // Index
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.progress1);
            this.Controls.Add(this.input1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.InstallButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.tag1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.Red;
            this.Margin = new System.Windows.Forms.Padding(9);
            this.MaximumSize = new System.Drawing.Size(600, 400);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "Index";
            this.Resizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "不坑盒子2025";
            this.Load += new System.EventHandler(this.Index_Load);
            this.ResumeLayout(false);
        }

        private AntdUI.Label label1;
        private AntdUI.Label label2;
        /// <summary>
        /// The version text in tag1 is a literal set in the layout and is not read from
        /// Info.Version.
        /// </summary>
        private AntdUI.Tag tag1;
        private AntdUI.Button CloseButton;
        private AntdUI.Button InstallButton;
        private AntdUI.Button RemoveButton;
        private AntdUI.Label label3;
        private AntdUI.Input input1;
        private AntdUI.Progress progress1;
    }
}
