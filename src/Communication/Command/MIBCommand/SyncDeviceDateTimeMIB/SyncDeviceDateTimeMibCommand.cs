/*
 * Sets a device's clock to this machine's local time, but only when the device reports the
 * TimeSync capability and its current date can be read back.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceFunctionCapabilityMIB;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SyncDeviceDateTimeMIB
{
    public class SyncDeviceDateTimeMibCommand
    {
        public async Task<bool> SyncDateAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var functionCapabilityMibCommand = new DeviceFucntionCapabilityMibCommand();
            var capacilities = await functionCapabilityMibCommand.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            if(!capacilities.Contains(DeviceFunctionCapability.TimeSync)) {
                return false;
            }

            DeviceDateTimeMibCommand command = new DeviceDateTimeMibCommand();

            var date = await command.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            // An unreadable or undecodable device date is treated like missing time support, so
            // false is returned without sending a set.
            if (!date.HasValue)
            {
                return false;
            }
            // DateTime.Now is local time, not UTC; the result is true when the set request got any
            // response.
            return await command.SetAsync(System.DateTime.Now, factory, ipAddress, token).ConfigureAwait(false);
        }
    }
}
