using System;
using System.IO;

namespace TagChecker
{
    public class AppUtils
    {
        /// <summary>
        /// The program's folder, ending in a separator.
        /// </summary>
        public static string GetBaseDir()
        {
            string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (!BaseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                BaseDir += Path.DirectorySeparatorChar;
            }
            return BaseDir;
        }

        /// <summary>
        /// True only on Windows XP (5.1, 5.2) or Windows Vista (6.0).
        /// </summary>
        public static bool IsOSXPorVista()
        {
            OperatingSystem MyOS = Environment.OSVersion;
            if (MyOS.Platform != PlatformID.Win32NT)
            {
                return false;
            }
            return (MyOS.Version.Major == 5 && (MyOS.Version.Minor == 1 || MyOS.Version.Minor == 2))
                || (MyOS.Version.Major == 6 && MyOS.Version.Minor == 0);
        }
    }
}
