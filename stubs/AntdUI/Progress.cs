// Replacement for AntdUI's Progress (AntdUI is not served here): a bar filled to Value (0 to 1).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AntdUI
{
    public class Progress : Control
    {
        private float value;

        public Progress()
        {
            DoubleBuffered = true;
        }

        public ContainerControl ContainerControl { get; set; }

        /// <summary>set from any thread: the repaint goes to the control's own thread</summary>
        public float Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0f, Math.Min(1f, value));
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)Invalidate);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(0, Height / 2 - 4, Width - 50, 8);
            e.Graphics.FillRectangle(Brushes.Gainsboro, bar);
            e.Graphics.FillRectangle(Brushes.DodgerBlue, bar.X, bar.Y, bar.Width * value, bar.Height);
            TextRenderer.DrawText(e.Graphics, (int)(value * 100) + "%", Font, new Point(bar.Right + 6, bar.Y - 4), ForeColor);
        }
    }
}
