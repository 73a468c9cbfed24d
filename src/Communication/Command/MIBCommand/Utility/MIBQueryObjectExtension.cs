using System.Collections.Generic;
using Norvirex.Common.DeviceControl;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility
{
    /// <summary>
    /// Hands the varbinds of one SNMP reply to a query object and reads its value: no reply, or a
    /// value that is neither an integer nor an octet string (a v2c "no such object"), reads as no
    /// value.
    /// </summary>
    public static class MIBQueryObjectExtension
    {
        public static string GetValue(this StringMIBQueryObject mib, List<KeyValuePair<BrMIB, BrAsn1Node>> result) => Evaluate(mib, result).GetValue();

        public static int? GetValue(this IntegerMIBQueryObject mib, List<KeyValuePair<BrMIB, BrAsn1Node>> result) => Evaluate(mib, result).GetValue();

        public static bool? GetValue(this BooleanMIBQueryObject mib, List<KeyValuePair<BrMIB, BrAsn1Node>> result) => Evaluate(mib, result).GetValue();

        public static byte[] GetValue(this ByteArraysMIBQueryObject mib, List<KeyValuePair<BrMIB, BrAsn1Node>> result) => Evaluate(mib, result).GetValue();

        private static T Evaluate<T>(T mib, List<KeyValuePair<BrMIB, BrAsn1Node>> result) where T : MIBQueryObject
        {
            var snmpResult = new BrSnmpResult { State = BrSnmpResult.SnmpState.NoSuchObject };
            if (result != null && result.Count > 0 && (result[0].Value is BrAsn1Integer || result[0].Value is BrAsn1OctetString))
            {
                snmpResult.State = BrSnmpResult.SnmpState.Success;
                snmpResult.Results.AddRange(result);
            }
            mib.EndQuery(snmpResult);
            return mib;
        }
    }
}
