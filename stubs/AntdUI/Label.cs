// Replacement for AntdUI's Label and Tag (AntdUI is not served here): each draws its text, centred in height.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AntdUI
{
    public class Label : Control
    {
        protected StringAlignment Align = StringAlignment.Near;

        public Label()
        {
            ResizeRedraw = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat { Alignment = Align, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
        }
    }

    /// <summary>a small label coloured by its Type</summary>
    public class Tag : Label
    {
        private TTypeMini type;

        public Tag()
        {
            Align = StringAlignment.Center;
        }

        public TTypeMini Type
        {
            get { return type; }
            set
            {
                type = value;
                BackColor = Colors.Back(value, true);
                ForeColor = Colors.Fore(value);
            }
        }
    }
}
