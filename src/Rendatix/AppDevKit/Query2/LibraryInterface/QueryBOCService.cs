/*
 * Reads and writes a device's BOC-related SNMP settings over TCP/IP. GetBocLogStatus queries four
 * integer OIDs in one batch and returns the ones that answered OK, each paired with its value.
 * SetBocLogStatus writes the same enable flag to the BOC OIDs, and writes the client-enable OID
 * only when enabling. Devices that list OWDR among their supported functions get a single JSON set
 * request through the Phoenix control; all others get one SNMP set per OID. Both methods throw for
 * non-TCP/IP interfaces.
 */
using Norvirex.AppDevKit.Common;
using Norvirex.Common.DeviceControl;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.Connection.Network;
using Norvirex.DataControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrOID = Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Rendatix.AppDevKit.Query2.LibraryInterface
{
    public static class QueryBOCService
    {
        public static List<(MIBQueryObject, int)> GetBocLogStatus(Norvirex.AppDevKit.Common.DeviceInfo devInfo)
        {
            if (devInfo.ConnectionInfo.Interface != ConnectionType.TCPIP)
            {
                throw new Exception($"Unsupported Interface : {devInfo.ConnectionInfo.Interface}");
            }

            using BrNetworkSnmpClient snmpClient = new BrNetworkSnmpClient();
            // A failed connect falls through to the exception at the end instead of returning an
            // empty list.
            if (snmpClient.Connect(devInfo.ConnectionInfo.IPAddress))
            {
                BrOID brOID = new BrOID(snmpClient);

                BrOID.OID_BOCSupport boc_support = new BrOID.OID_BOCSupport();
                BrOID.OID_BOCEnable boc_enable = new BrOID.OID_BOCEnable();
                BrOID.OID_BOCOPEEnable boc_ope_enable = new BrOID.OID_BOCOPEEnable();
                BrOID.OID_BrMySoraClientEnable brmysoraclient_enable = new BrOID.OID_BrMySoraClientEnable();

                List<MIBQueryObject> oid_list = new List<MIBQueryObject> { boc_support, boc_enable, boc_ope_enable, brmysoraclient_enable, };

                // Evaluates all four queries in one pass, using the same 1000 and 3 that
                // SetBocLogStatus passes as period and retry; each object keeps its own result,
                // which is read back below.
                brOID.EvaluateOIDs(oid_list, 1000, 3);

                List<(MIBQueryObject, int)> statusList = new List<(MIBQueryObject, int)>();

                // The loop casts every entry to IntegerMIBQueryObject, so each OID type in the
                // list must derive from it or the cast throws.
                foreach (BrOID.IntegerMIBQueryObject mibObj in oid_list)
                {
                    var result = mibObj.GetSnmpResult();

                    if (result.State == BrSnmpResult.SnmpState.OK)
                    {
                        // OIDs that did not answer OK are omitted, so the list can hold fewer than
                        // four entries; an OK result with no value is recorded as -1.
                        statusList.Add((mibObj, mibObj.GetValue() ?? -1));
                    }
                }

                return statusList;
            }

            throw new Exception("SNMP connection Error : " + devInfo.ConnectionInfo.IPAddress);
        }

        public static bool SetBocLogStatus(Norvirex.AppDevKit.Common.DeviceInfo devInfo, bool logStatus)
        {
            if (devInfo.ConnectionInfo.Interface != ConnectionType.TCPIP)
            {
                throw new Exception($"Unsupported Interface : {devInfo.ConnectionInfo.Interface}");
            }

            var setPeriod = 1000;
            var setRetry = 3;
            var semaphore = new SemaphoreSlim(1, 1);

            using BrNetworkSnmpClient snmpClient = new BrNetworkSnmpClient();
            var ipaddress = devInfo.ConnectionInfo.IPAddress;

            if (snmpClient.Connect(ipaddress))
            {
                var result = false;
                // SNMP integer form of the flag: true becomes 1 and false becomes 0.
                var logStatusValue = logStatus ? 1 : 0;

                // OWDR devices take the JSON path and return its result directly; the per-OID SNMP
                // set path below is reached only otherwise.
                if (devInfo.SupportedFunctions.Contains(SupportFunction.OWDR))
                {
                    IBrPhoenixControl phoenixControl;
                    IBrSerioControlConfig config = new BrSerioControlImpl.Config();
                    config.setNodeName(ipaddress);
                    config.setUsername("Public");
                    config.setPassword("0000");

                    phoenixControl = new BrPhoenixControlImpl(config, true);
                    var param = new ArrayList();

                    // The client-enable OID is written only when turning logging on; disabling
                    // leaves it as it is.
                    if (logStatus)
                    {
                        Dictionary<string, object> brMySoraClientEnable = new Dictionary<string, object>();
                        brMySoraClientEnable.Add("key", new BrOID.OID_BrMySoraClientEnable().Mib.Original);
                        brMySoraClientEnable.Add("int_value", logStatusValue);
                        param.Add(brMySoraClientEnable);
                    }

                    Dictionary<string, object> bocEnable = new Dictionary<string, object>();
                    bocEnable.Add("key", new BrOID.OID_BOCEnable().Mib.Original);
                    bocEnable.Add("int_value", logStatusValue);
                    param.Add(bocEnable);

                    Dictionary<string, object> bocOPEEnable = new Dictionary<string, object>();
                    bocOPEEnable.Add("key", new BrOID.OID_BOCOPEEnable().Mib.Original);
                    bocOPEEnable.Add("int_value", logStatusValue);
                    param.Add(bocOPEEnable);

                    // Produces an object with a single request array of key/int_value entries, one
                    // per OID, in the order they were added.
                    var jsonParam = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, ArrayList> { { "request", param } });

                    semaphore.WaitAsync().ConfigureAwait(false);

                    try
                    {
                        // Blocks on the task's result, which keeps this method synchronous.
                        result = phoenixControl.ExecuteSetMib(jsonParam).Result;
                    }
                    finally
                    {
                        semaphore.Release();
                    }

                    return result;
                }

                var requestList = new List<(MIBQueryObject, BrAsn1Node)>();

                if (logStatus)
                {
                    requestList.Add((new BrOID.OID_BrMySoraClientEnable(), new BrAsn1Integer(logStatusValue)));
                }

                requestList.Add((new BrOID.OID_BOCEnable(), new BrAsn1Integer(logStatusValue)));
                requestList.Add((new BrOID.OID_BOCOPEEnable(), new BrAsn1Integer(logStatusValue)));

                var snmpResposeList = new List<(MIBQueryObject, BrSnmpResult.SnmpState)>();

                // Each OID gets its own set request, and a failure on one does not stop the later
                // ones.
                foreach (var (mibObj, node) in requestList)
                {
                    BrSnmpRequest snmpRequest = new BrSnmpRequest(BrAsn1ProtocolDataUnit.Function.Set, 0, 1, "internal");
                    snmpRequest.AddVarbind(mibObj.Mib, node);
                    snmpResposeList.Add((mibObj, snmpClient.RequestSet(snmpRequest, setPeriod, setRetry).State));
                }

                var clientEnableSuccess = snmpResposeList.FirstOrDefault(m => m.Item1.OidType == BrOID.PredefinedOidType.OID_BrMySoraClientEnable).Item2 == BrSnmpResult.SnmpState.OK;
                var bocEnableSuccess = snmpResposeList.FirstOrDefault(m => m.Item1.OidType == BrOID.PredefinedOidType.OID_BOCEnable).Item2 == BrSnmpResult.SnmpState.OK;
                var bocOPEEnableSuccess = snmpResposeList.FirstOrDefault(m => m.Item1.OidType == BrOID.PredefinedOidType.OID_BOCOPEEnable).Item2 == BrSnmpResult.SnmpState.OK;

                // True only if every looked-up response is OK; a failure on any single set makes
                // the whole call report false.
                return clientEnableSuccess && bocEnableSuccess && bocOPEEnableSuccess;
            }

            // A failed connect returns false here, unlike GetBocLogStatus, which throws.
            return false;
        }
    }
}
