/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace 不坑盒子2025
{
    internal class Font
    {
        public Font()
        {
        }
    }
}
