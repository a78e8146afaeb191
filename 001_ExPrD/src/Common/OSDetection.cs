/*
 * Works out which Windows release the process runs on, once, and caches the answer in a static
 * field. Version takes the platform and major/minor numbers from Environment.OSVersion and calls
 * GetVersionEx only for the service pack string and product type, which split editions sharing one
 * version number. IsWindowsServer reads Version and compares the enum's integer value with a fixed
 * threshold. If GetVersionEx fails or no case matches, the default enum value is returned and the
 * whole lookup runs again on the next read.
 */
using System;
using System.Runtime.InteropServices;

namespace ExPrD.Common {
    internal class OSDetection
    {
        /// <summary>
        /// IsWindowsServer counts a version as server when its integer enum value is at least this
        /// number.
        /// </summary>
        internal const int WINDOWS_SERVER_CONSTANT_FLAG = 1000;
        /// <summary>
        /// Managed mirror of the structure GetVersionEx fills; field order and sizes fix the layout
        /// the call writes into, so they must not be reordered.
        /// </summary>
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;

            /// <summary>
            /// Marshalled as a fixed inline buffer of 128 characters; the Windows 9x branch
            /// compares it with single letters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }
        /// <summary>
        /// Returns false when the call fails, in which case the structure is left as initialised
        /// and no version is chosen.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersionEx")]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        /// <summary>
        /// Cache for Version; the enum's default value means "not yet known", so a result equal to
        /// the default is recomputed on every read.
        /// </summary>
        private static WindowsVersion _version;
        internal static bool IsWindowsServer()
        {
            WindowsVersion winv = Version;
            return (int)winv >= WINDOWS_SERVER_CONSTANT_FLAG;            
        }
        public static WindowsVersion Version
        {
            get
            {
                if (_version != default(WindowsVersion))
                    return _version;

                OperatingSystem os = Environment.OSVersion;                

                var osVersionInfo = new OSVERSIONINFOEX();
                // GetVersionEx reads this size to tell which structure variant it was given; it
                // must be set before the call.
                osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                if (GetVersionEx(ref osVersionInfo))
                {
                    // Major and minor come from Environment.OSVersion, not from the filled
                    // structure, which supplies only szCSDVersion and wProductType.
                    int majorVersion = os.Version.Major;
                    int minorVersion = os.Version.Minor;
                    PlatformID pid = os.Platform;
                    
                    switch (pid)
                    {
                        case PlatformID.Win32S:
                            _version = WindowsVersion.Windows_3_1;
                            break;
                        case PlatformID.WinCE:
                            _version = WindowsVersion.Windows_CE;
                            break;
                        case PlatformID.Win32Windows:
                            // Only major 4 is handled on this platform; minors other than 0, 10
                            // and 90 leave _version unchanged.
                            if (majorVersion == 4)
                            {
                                string csdVersion = osVersionInfo.szCSDVersion;
                                switch (minorVersion)
                                {
                                    case 0:
                                        // Example: version 4.0 with service string "B" gives
                                        // Windows_95_OSR2, and with an empty string gives
                                        // Windows_95.
                                        if (csdVersion == "B" || csdVersion == "C")
                                            _version = WindowsVersion.Windows_95_OSR2;
                                        else
                                            _version = WindowsVersion.Windows_95;
                                        break;
                                    case 10:
                                        if (csdVersion == "A")
                                            _version = WindowsVersion.Windows_98_SE;
                                        else
                                            _version = WindowsVersion.Windows_98;
                                        break;
                                    case 90:
                                        _version = WindowsVersion.Windows_ME;
                                        break;
                                }
                            }
                            break;
                        case PlatformID.Win32NT:
                            // Win32 product type: 1 workstation, 2 domain controller, 3 server.
                            // Under major 4 and 6.0 only 1 and 3 are matched, while 6.1 and 6.2
                            // treat 2 and 3 alike.
                            byte productType = osVersionInfo.wProductType;
                            switch (majorVersion)
                            {
                                // Any NT 3.x maps to 3.51 whatever its minor number.
                                case 3:
                                    _version = WindowsVersion.WindowsNT_3_51;
                                    break;
                                case 4:
                                    switch (productType)
                                    {
                                        case 1:
                                            _version = WindowsVersion.WindowsNT_4;
                                            break;
                                        case 3:
                                            _version = WindowsVersion.WindowsNT_4_Server;
                                            break;
                                    }
                                    break;
                                case 5:
                                    // Version 5.x is chosen by minor number alone, so 5.2 is
                                    // reported as Server 2003 whatever the product type.
                                    switch (minorVersion)
                                    {
                                        case 0:
                                            _version = WindowsVersion.Windows_2000;
                                            break;
                                        case 1:
                                            _version = WindowsVersion.Windows_XP;
                                            break;
                                        case 2:
                                            _version = WindowsVersion.WindowsServer_2003;
                                            break;
                                    }
                                    break;
                                // Minors above 2, and any major above 6, match no case; for
                                // example 6.3 leaves the default value.
                                case 6:
                                    switch (minorVersion)
                                    {
                                        case 0:
                                            switch (productType)
                                            {
                                                case 1:
                                                    _version = WindowsVersion.Windows_Vista;
                                                    break;
                                                case 3:
                                                    _version = WindowsVersion.WindowsServer_2008;
                                                    break;
                                            }
                                            break;
                                        case 1:
                                            switch (productType)
                                            {
                                                case 1:
                                                    _version = WindowsVersion.Windows_7;
                                                    break;
                                                case 2:
                                                case 3:
                                                    _version = WindowsVersion.WindowsServer_2008_R2;
                                                    break;
                                            }
                                            break;
                                        case 2:
                                            switch (productType)
                                            {
                                                case 1:
                                                    _version = WindowsVersion.Windows_8;
                                                    break;
                                                case 2:
                                                case 3:
                                                    _version = WindowsVersion.WindowsServer_2012;
                                                    break;
                                            }
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }

                }
                // Returns the default value when GetVersionEx failed or no branch matched.
                return _version;
            }
        }
    }
}
