/*
 * Basic maintenance-information command, chosen when the device gives no data for the second
 * maintenance OID. It reads one OID and hands the raw reply, the display order and the
 * life-page-count flag to the parser.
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
    public class BrInfoMaintenancePrinterMibCommand : BrInfoMaintenancePrinterMibCommandCommon {
        public BrInfoMaintenancePrinterMibCommand(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, SuppliesMethodType suppiesMethod)
            : base(orderList, isEnableDisplyaLifePageCount, suppiesMethod) {
        }

        public override async Task<List<ISupplyStatus>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            var oid = new OID_BrInfoManintenance();
            // The reply goes on without a null check. The extended command, by contrast, swaps a
            // missing reply for an empty array.
            var rawData = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);

            var parser = new BrInfoMaintenanceParser();
            // The SuppiesMethod value from the base class is not passed to the parser here.
            return parser.Parse(this.OrderList, this.IsEnableDisplyaLifePageCount, rawData);
        }
    }
}
