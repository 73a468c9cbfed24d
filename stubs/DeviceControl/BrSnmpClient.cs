// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the client
// that sends a BrSnmpRequest and returns a BrSnmpResult.
namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// Sends SNMP requests to one device and waits for the replies.
    /// </summary>
    public abstract class BrSnmpClient
    {
        /// <summary>
        /// Sends the request and waits for the reply.
        /// </summary>
        /// <param name="request">the request</param>
        /// <param name="timeout">wait per try, in milliseconds</param>
        /// <param name="tryCount">number of tries (at least one is made)</param>
        /// <returns>the result; a failure is reported in its State, not thrown</returns>
        public abstract BrSnmpResult RequestGet(BrSnmpRequest request, int timeout, int tryCount);

        /// <summary>
        /// Turns a reply to the request into a result.
        /// </summary>
        internal static BrSnmpResult CreateResult(BrSnmpPacket response, BrSnmpRequest request)
        {
            BrSnmpResult result = new BrSnmpResult();
            result.Results.AddRange(response.GetResults());

            bool isSet = request.Function == BrAsn1ProtocolDataUnit.Function.SetRequest;
            BrSnmpPacket.SnmpPacketError error = response.GetError();
            if (error == BrSnmpPacket.SnmpPacketError.NoError)
            {
                // An SNMPv2c agent reports a missing OID as an exception value with no error-status.
                bool missing = result.Results.Exists(varbind => varbind.Value is BrAsn1OtherValue other && other.IsException);
                result.State = missing && !isSet ? BrSnmpResult.SnmpState.NoSuchObject : BrSnmpResult.SnmpState.Success;
            }
            else if (isSet)
            {
                result.State = error == BrSnmpPacket.SnmpPacketError.NoSuchName || error == BrSnmpPacket.SnmpPacketError.NoCreation
                    ? BrSnmpResult.SnmpState.ErrorNoCreation
                    : BrSnmpResult.SnmpState.ErrorSet;
            }
            else
            {
                result.State = error == BrSnmpPacket.SnmpPacketError.NoSuchName
                    ? BrSnmpResult.SnmpState.NoSuchObject
                    : BrSnmpResult.SnmpState.Error;
            }
            return result;
        }
    }
}
