/*
 * A server message of type LicenseUpdate that holds the license items from before and after an
 * update. The constructor stores both references as given, and the setters can replace either
 * later.
 */
namespace ExPrD.Communication {
    internal class ServerMessageLicUpdate : ExPrintServerMessage
    {
        private ExPrD.License.LicenseItem _oldLicense;
        private ExPrD.License.LicenseItem _newLicense;
        internal ExPrD.License.LicenseItem OldLicense {
            get {
                return _oldLicense;
            }
            set {
                _oldLicense = value;
            }
        }
        internal ExPrD.License.LicenseItem NewLicense {
            get {
                return _newLicense;
            }
            set {
                _newLicense = value;
            }
        }

        internal ServerMessageLicUpdate(ExPrD.License.LicenseItem oldLicense, ExPrD.License.LicenseItem newLicense) : base(ExPrintMessageTypes.LicenseUpdate) {
            _oldLicense = oldLicense;
            _newLicense = newLicense;
        }
    }
}
