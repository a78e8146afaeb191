/*
 * Holds the program's version as constants and maps a major and minor pair to a nickname.
 * GetCurrentVersionNickName feeds the constants through that lookup.
 */
namespace ExPrD.Common
{
    static class ExPrDVersion
    {
        internal const int VersionMajorInt = 1;
        internal const int VersionMinorInt = 7;
        internal const int VersionUpdate = 0;
        
        internal static char versionMajor
        {
            // Takes only the first character of the number, so a major version of 10 or more would
            // yield '1'.
            get { return VersionMajorInt.ToString()[0]; }
        }
        internal static string versionMinor
        {
            get { return VersionMinorInt.ToString(); }
        }

        internal static string GetVersionNickName(int major, int minor) {
            // Pairs not listed return this empty string, including every major other than 1; for
            // example 1.7 gives "Gorilla" and 1.4 gives "".
            string name = "";
            switch (major) {
                case 1:
                    switch (minor) {
                        case 5: name = "Frog"; break;
                        case 6: name = "Panda"; break;
                        case 7: name = "Gorilla"; break;
                    }
                    break;
            }
            return name;
        }
        internal static string GetCurrentVersionNickName() {
            return GetVersionNickName(VersionMajorInt, VersionMinorInt);
        }
    }
}
