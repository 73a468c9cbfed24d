/*
 * Sends one SNMP request for a single MIB object and returns its decoded value. The overload is
 * chosen by the static type of mib. Query objects return whatever mib.GetValue decodes, while the
 * set overload only reports whether a response came back. Each call creates its own
 * SnmpCommunication, so no connection state is shared between calls.
 */
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDSetter;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.SnmpCore;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility
{
    public class SingleMibCommand
    {
        public async Task<string> SendAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, StringMIBQueryObject mib, CancellationToken? token = null)
        {
            // A new SnmpCommunication for each call, built with the same factory and 1024 argument
            // as the other overloads.
            SnmpCommunication communicationManager = new SnmpCommunication(factory, 1024);

            var result = await communicationManager.QueryMIBAsync(ipAddress, mib, token).ConfigureAwait(false);
            // Decoding the response, including how a missing value is represented, is left to the
            // query object.
            return mib.GetValue(result);
        }
        public async Task<int?> SendAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, IntegerMIBQueryObject mib, CancellationToken? token = null)
        {
            SnmpCommunication communicationManager = new SnmpCommunication(factory, 1024);

            var result = await communicationManager.QueryMIBAsync(ipAddress, mib, token).ConfigureAwait(false);
            return mib.GetValue(result);
        }
        public async Task<bool?> SendAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, BooleanMIBQueryObject mib, CancellationToken? token = null)
        {
            SnmpCommunication communicationManager = new SnmpCommunication(factory, 1024);

            var result = await communicationManager.QueryMIBAsync(ipAddress, mib, token).ConfigureAwait(false);
            return mib.GetValue(result);
        }
        public async Task<byte[]> SendAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, ByteArraysMIBQueryObject mib, CancellationToken? token = null)
        {
            SnmpCommunication communicationManager = new SnmpCommunication(factory, 1024);

            var result = await communicationManager.QueryMIBAsync(ipAddress, mib, token).ConfigureAwait(false);
            return mib.GetValue(result);
        }
        public async Task<bool> SendAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, StringMIBSetObject mib, CancellationToken? token = null)
        {
            SnmpCommunication communicationManager = new SnmpCommunication(factory, 1024);

            // Set requests also go through QueryMIBAsync; only a non-null result counts as
            // success, and the returned value itself is not inspected.
            var result = await communicationManager.QueryMIBAsync(ipAddress, mib, token).ConfigureAwait(false);
            return result != null;
        }
    }
}
