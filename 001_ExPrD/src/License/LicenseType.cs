using System;
using System.IO;

namespace ExPrD.License
{
    /// <summary>
    /// The kind of a licence: its type, the machine it is for, the number of licensed users and the
    /// program version it was issued for.
    /// </summary>
    internal class LicenseType
    {
        internal ExPrintLicenseType License { get; set; }
        internal ExPrintLicenseTypeMachine LicenseMode { get; set; }
        internal int LicensedUsersCount { get; set; }
        internal int VersionMajor { get; set; }
        internal int VersionMinor { get; set; }

        internal LicenseType(ExPrintLicenseType license, ExPrintLicenseTypeMachine licenseMode, int users, int verMajor = 1, int verMinor = 7)
        {
            License = license;
            LicenseMode = licenseMode;
            LicensedUsersCount = users;
            VersionMajor = verMajor;
            VersionMinor = verMinor;
        }

        /// <summary>
        /// The version is the one the serial number was issued for.
        /// </summary>
        internal LicenseType(ExPrintLicenseType license, ExPrintLicenseTypeMachine licenseMode, int users, string serial)
            : this(license, licenseMode, users, CheckLicense.getSNVersionMajor(serial), CheckLicense.getSNVersionMinor(serial))
        {
        }

        internal bool EqualValues(LicenseType other)
        {
            return other != null && License == other.License && LicenseMode == other.LicenseMode
                && LicensedUsersCount == other.LicensedUsersCount
                && VersionMajor == other.VersionMajor && VersionMinor == other.VersionMinor;
        }

        internal string ToExtendedString()
        {
            return String.Format("{0}, {1}, users: {2}, version: {3}.{4}", License, LicenseMode, LicensedUsersCount, VersionMajor, VersionMinor);
        }

        /// <summary>
        /// Writes the licence type as one CSV line (without the line end), the header of the
        /// users-log export.
        /// </summary>
        internal void ToStream(StreamWriter writer)
        {
            writer.Write(String.Join(Constants.CSV_SEPARATOR, new string[] {
                "LicenseType", License.ToString(), "LicenseMode", LicenseMode.ToString(),
                "LicensedUsers", LicensedUsersCount.ToString(), "Version", VersionMajor + "." + VersionMinor }));
        }
    }
}
