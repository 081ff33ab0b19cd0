// Replacement for AntdUI (not served here): the colours of TTypeMini, and the enums Index.cs uses.
using System.Drawing;

namespace AntdUI
{
    /// <summary>
    /// This stub's TTypeMini has only three members; AntdUI's also has Primary, Warn and Info.
    /// </summary>
    public enum TTypeMini
    {
        Default,
        Success,
        Error
    }

    public enum TShape
    {
        Default,
        Round
    }

    internal static class Colors
    {
        internal static Color Back(TTypeMini type, bool enabled)
        {
            if (!enabled)
            {
                return Color.Gainsboro;
            }
            switch (type)
            {
                case TTypeMini.Success: return Color.FromArgb(82, 196, 26);
                case TTypeMini.Error: return Color.FromArgb(255, 77, 79);
                default: return Color.White;
            }
        }

        internal static Color Fore(TTypeMini type)
        {
            return type == TTypeMini.Default ? Color.Black : Color.White;
        }
    }
}
