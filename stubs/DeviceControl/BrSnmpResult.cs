// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the outcome
// of one SNMP Get or Set made through BrSnmpClient.
using System.Collections.Generic;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// The outcome of one Get or Set: its state, the varbinds of the reply and the character set
    /// used to read text values.
    /// </summary>
    public class BrSnmpResult
    {
        /// <summary>
        /// How the request ended.
        /// </summary>
        public enum SnmpState
        {
            /// <summary>
            /// The device answered without an error.
            /// </summary>
            Success = 0,

            /// <summary>
            /// Another name for Success.
            /// </summary>
            OK = Success,

            /// <summary>
            /// A Get named an OID the device does not have (noSuchName, or an SNMPv2 exception value).
            /// </summary>
            NoSuchObject = 1,

            /// <summary>
            /// The device refused a Set.
            /// </summary>
            ErrorSet = 2,

            /// <summary>
            /// A Set named an OID the device does not have (noSuchName or noCreation).
            /// </summary>
            ErrorNoCreation = 3,

            /// <summary>
            /// A Get failed with another error-status.
            /// </summary>
            Error = 4,

            /// <summary>
            /// No reply came within the timeout in any try.
            /// </summary>
            NoResponse = 5,
        }

        /// <summary>
        /// How the request ended; Error until set.
        /// </summary>
        public SnmpState State { get; set; } = SnmpState.Error;

        /// <summary>
        /// The varbinds of the reply, in order (empty when there was none).
        /// </summary>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> Results { get; } = new List<KeyValuePair<BrMIB, BrAsn1Node>>();

        /// <summary>
        /// The character set for text values; UTF-8 unless set.
        /// </summary>
        public BrCharacterSet CharSet { get; set; } = BrCharacterSet.fromUTF8;
    }
}
