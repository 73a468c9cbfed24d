/*
 * Command for the second maintenance OID alone. Besides querying and parsing that OID, it serves
 * as the builder's probe: a non-null reply to the same OID means the extended command is used.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB {
    public class BrInfoMaitenance2MibCommand : BrInfoMaintenancePrinterMibCommandCommon {
        public BrInfoMaitenance2MibCommand(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, SuppliesMethodType suppiesMethod)
            : base(orderList, isEnableDisplyaLifePageCount, suppiesMethod) {
        }

        /// <summary>
        /// Like the basic command, it passes the reply to the parser unchecked, so a null reply
        /// reaches the parser as null.
        /// </summary>
        public override async Task<List<ISupplyStatus>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            var oid = new OID_BrInfoManintenance2();
            var rawData = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);

            var parser = new BrInfoMaintenanceParser();
            return parser.Parse(this.OrderList, this.IsEnableDisplyaLifePageCount, rawData);
        }

        /// <summary>
        /// Sends a real request on every call. The constructor settings play no part here; only
        /// whether a reply came back matters.
        /// </summary>
        public async Task<bool> IsSupportedAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            var oid = new OID_BrInfoManintenance2();
            var rawData = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
            // Only null counts as unsupported; an empty but non-null array still returns true.
            if (rawData == null) {
                return false;
            }
            else {
                return true;
            }
        }
    }
}
