// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the PDU kinds
// of an SNMP message.
namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// The SNMP protocol data unit.
    /// </summary>
    public static class BrAsn1ProtocolDataUnit
    {
        /// <summary>
        /// The PDU kind; each value is the BER tag byte of that PDU.
        /// </summary>
        public enum Function
        {
            /// <summary>
            /// GetRequest (tag 0xA0).
            /// </summary>
            Get = 0xA0,

            /// <summary>
            /// Response, also called GetResponse (tag 0xA2).
            /// </summary>
            Response = 0xA2,

            /// <summary>
            /// SetRequest (tag 0xA3).
            /// </summary>
            SetRequest = 0xA3,

            /// <summary>
            /// Another name for SetRequest.
            /// </summary>
            Set = SetRequest,
        }
    }
}
