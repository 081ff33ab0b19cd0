/*
 * Collects error and warning messages in static lists shared for the whole process, and echoes
 * each message to the console; the install handler reads the error list, shows it, then clears it.
 */
using System;
using System.Collections.Generic;

namespace 不坑盒子2025
{
    internal static class Error
    {
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Warns { get; } = new List<string>();

        public static void AddError(string error)
        {
            Errors.Add(error);
            Console.WriteLine("Error: " + error);
        }
        public static void ClearError()
        {
            Errors.Clear();
        }
        public static void AddWarn(string warn)
        {
            Warns.Add(warn);
            Console.WriteLine("Warn: " + warn);
        }
        public static void ClearWarn()
        {
            Warns.Clear();
        }
        // 方法用于获取所有错误信息
        public static string GetErrorMessages()
        {
            return string.Join("\n", Errors);
        }
    }
}
