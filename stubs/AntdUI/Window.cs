// Replacement for AntdUI's Window (AntdUI is not served here): a Form without a system frame.
using System.Windows.Forms;

namespace AntdUI
{
    public class Window : Form
    {
        public Window()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>false keeps the window at its size</summary>
        public bool Resizable
        {
            get { return MinimumSize != Size || MaximumSize != Size; }
            set
            {
                if (!value)
                {
                    MinimumSize = MaximumSize = Size;
                }
            }
        }
    }
}
