/*
 * Base for messages from the print server. It carries a message type, which is Error unless the
 * constructor sets another, and an elapsed time span. Subclasses pass their own type to the base
 * constructor.
 */
using System;

namespace ExPrD.Communication {
    internal class ExPrintServerMessage
    {
        private ExPrintMessageTypes _msgType = ExPrintMessageTypes.Error;
        /// <summary>
        /// Zero until ElapsedTimeSpan is set.
        /// </summary>
        private TimeSpan ts;
        internal ExPrintMessageTypes MessageType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
            }
        }
        internal ExPrintServerMessage(ExPrintMessageTypes msgType)
        {
            _msgType = msgType;
        }
        internal TimeSpan ElapsedTimeSpan {
            get {
                return ts;
            }
            set {
                ts = value;
            }
        }

        
    }
}
