using System;

namespace ExPrD.License
{
    /// <summary>
    /// One licence as the registry and the Licenses table keep it: the company, serial number,
    /// licence key and the licence type.
    /// </summary>
    internal class LicenseItem
    {
        internal string Company { get; set; } = "";
        internal string SerialNumber { get; set; } = "";
        internal string LicenseValue { get; set; } = "";
        internal string ModifiedUser { get; set; } = "";
        internal DateTime LicDate { get; set; }
        internal LicenseType LicType { get; set; }

        /// <summary>
        /// True when the company, serial number, key and licence type are the same.
        /// </summary>
        internal bool EqualValues(LicenseItem other)
        {
            if (other == null)
                return false;
            if (Company != other.Company || SerialNumber != other.SerialNumber || LicenseValue != other.LicenseValue)
                return false;
            if (LicType == null || other.LicType == null)
                return LicType == other.LicType;
            return LicType.EqualValues(other.LicType);
        }

        internal string ToExtendedString()
        {
            return String.Format("company: {0}, serial: {1}, date: {2:yyyy-MM-dd}, type: {3}, modified by: {4}",
                Company, SerialNumber, LicDate, LicType == null ? "" : LicType.ToExtendedString(), ModifiedUser);
        }
    }
}
