namespace pridelin.Implementation
{
    using System;

    /// <summary>
    /// Facts about the running Windows.
    /// </summary>
    public static class OSInfo
    {
        /// <summary>
        /// True when this 32-bit process runs on 64-bit Windows.
        /// </summary>
        public static bool InternalCheckIsWow64()
        {
            return Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;
        }

        /// <summary>
        /// True on Windows XP (NT 5.x), where Explorer's folder verbs live under Directory.
        /// </summary>
        public static bool getOSInfo_xp()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == 5;
        }
    }
}
