// Replacement for AntdUI's Button (AntdUI is not served here): coloured by Type, greyed when disabled.
// The SVG icon (IconSvg, IconSize) stays undrawn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AntdUI
{
    public class Button : System.Windows.Forms.Button
    {
        private TTypeMini type;
        private TShape shape;

        public Button()
        {
            FlatStyle = FlatStyle.Flat;
            Recolor();
        }

        public string IconSvg { get; set; }
        public Size IconSize { get; set; }
        public int Radius { get; set; }

        public TTypeMini Type
        {
            get { return type; }
            set
            {
                type = value;
                ForeColor = Colors.Fore(value);
                Recolor();
            }
        }

        public TShape Shape
        {
            get { return shape; }
            set
            {
                shape = value;
                Shapen();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Recolor();
            base.OnEnabledChanged(e);
        }

        // the back and border colours follow Type and Enabled; ForeColor is left to Type or the caller
        private void Recolor()
        {
            BackColor = Colors.Back(type, Enabled);
            FlatAppearance.BorderColor = BackColor;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Shapen();
        }

        // a round button is cut to its circle and ringed in its ForeColor
        private void Shapen()
        {
            if (shape == TShape.Round)
            {
                var path = new GraphicsPath();
                path.AddEllipse(0, 0, Width, Height);
                Region = new Region(path);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (shape == TShape.Round)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = new Pen(ForeColor, 2))
                {
                    e.Graphics.DrawEllipse(pen, 1, 1, Width - 3, Height - 3);
                }
            }
        }
    }
}
