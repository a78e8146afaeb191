using System;
using System.IO;
using ExPrD;
using ExPrD.Database;
using ExPrD.License;
using Xunit;

namespace ExPrD.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void SettingWrittenToTheShippedSchemaIsReadBack()
        {
            Constants.applicationDir = AppDomain.CurrentDomain.BaseDirectory;
            DBConnection db = DBConnection.Instance;

            Assert.True(db.SetSettingsValue("Tests.Foundation", "round trip"));
            Assert.Equal("round trip", db.GetSettingsValueString("Tests.Foundation"));
            Assert.True(db.SetSettingsValue("Tests.Foundation", "changed"));
            Assert.Equal("changed", db.GetSettingsValueString("Tests.Foundation"));
        }

        [Fact]
        public void LicenseItemEqualValuesTellsAChangedKey()
        {
            LicenseItem stored = new LicenseItem { Company = "Firm", SerialNumber = "SN", LicenseValue = "KEY",
                LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 3) };
            LicenseItem same = new LicenseItem { Company = "Firm", SerialNumber = "SN", LicenseValue = "KEY",
                LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 3) };
            LicenseItem otherKey = new LicenseItem { Company = "Firm", SerialNumber = "SN", LicenseValue = "KEY2",
                LicType = same.LicType };
            LicenseItem otherUsers = new LicenseItem { Company = "Firm", SerialNumber = "SN", LicenseValue = "KEY",
                LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 4) };

            Assert.True(stored.EqualValues(same));
            Assert.False(stored.EqualValues(otherKey));
            Assert.False(stored.EqualValues(otherUsers));
            Assert.False(stored.EqualValues(null));
        }
    }
}
