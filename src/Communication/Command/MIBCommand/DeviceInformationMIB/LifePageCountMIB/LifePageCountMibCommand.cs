using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.LifePageCountMIB
{
    /// <summary>
    /// Reads whether the device lets its life page count be displayed; only the value 1 means it
    /// does, and no reply means it does not.
    /// </summary>
    public class LifePageCountMibCommand
    {
        public async Task<bool> QueryIsEnableDisplyaLifePageCountAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_BrLifePagecntFunction();
            var receivedValue = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
            return receivedValue == 1;
        }
    }
}
