/*
 * An error message from the print server, fixed to type Error and carrying a code and a text. Both
 * start as empty strings and are replaced by whatever the constructor receives.
 */
namespace ExPrD.Communication {
    internal class ServerMessageError : ExPrintServerMessage
    {
        private string _errCode = "";
        private string _errMessage = "";
        internal string ErrorCode {
            get {
                return _errCode;
            }
            set {
                _errCode = value;
            }
        }
        internal string ErrorMessage {
            get {
                return _errMessage;
            }
            set {
                _errMessage = value;
            }
        }

        internal ServerMessageError(string errCode, string errMessage) : base(ExPrintMessageTypes.Error) {
            _errCode = errCode;
            _errMessage = errMessage;
        }
    }
}
