// Replacement for AntdUI's Input (AntdUI is not served here): an editable text box with PrefixText at its
// left and SuffixText at its right end, the suffix clickable (SuffixClick). The SVG icons stay undrawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AntdUI
{
    public class Input : UserControl
    {
        private readonly TextBox box = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
        private readonly System.Windows.Forms.Label prefix = new System.Windows.Forms.Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
        private readonly System.Windows.Forms.Label suffix = new System.Windows.Forms.Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.FromArgb(22, 119, 255), Cursor = Cursors.Hand };

        public event MouseEventHandler SuffixClick;

        public Input()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = box.BackColor;
            Padding = new Padding(6, 10, 6, 6);
            Controls.Add(box);
            Controls.Add(prefix);
            Controls.Add(suffix);
            box.TextChanged += (s, e) => OnTextChanged(e);
            suffix.MouseClick += (s, e) => SuffixClick?.Invoke(this, e);
        }

        /// <summary>
        /// PrefixSvg and SuffixSvg are only stored here and never drawn, unlike AntdUI, which
        /// renders them as icons.
        /// </summary>
        public string PrefixSvg { get; set; }
        public string SuffixSvg { get; set; }

        public string PrefixText
        {
            get { return prefix.Text; }
            set { prefix.Text = value; }
        }

        public string SuffixText
        {
            get { return suffix.Text; }
            set { suffix.Text = value; }
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }
    }
}
