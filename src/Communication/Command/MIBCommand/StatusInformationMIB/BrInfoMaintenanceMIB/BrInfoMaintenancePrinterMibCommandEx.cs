/*
 * Extended maintenance-information command, chosen when the device answers the second maintenance
 * OID. It reads three maintenance OIDs in turn and passes all three replies to the parser as one
 * list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB {
    public class BrInfoMaintenancePrinterMibCommandEx : BrInfoMaintenancePrinterMibCommandCommon {
        public BrInfoMaintenancePrinterMibCommandEx(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, SuppliesMethodType suppiesMethod)
            : base(orderList, isEnableDisplyaLifePageCount, suppiesMethod) {
        }

        public override async Task<List<ISupplyStatus>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            // The three buffers are filled one after another, each request awaiting the one
            // before, so at most one of these queries is in flight at a time.
            byte[] rawData, rawData2, rawData3;

            {
                var oid = new OID_BrInfoManintenance();
                // A missing reply becomes an empty array, so the parser always gets three non-null
                // entries, even when one OID gives no data.
                rawData = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false) ?? new byte[0];

                var oid2 = new OID_BrInfoManintenance2();
                rawData2 = await new SingleMibCommand().SendAsync(factory, ipAddress, oid2, token).ConfigureAwait(false) ?? new byte[0];

                var oid3 = new OID_BrInfoMaintenance3();
                rawData3 = await new SingleMibCommand().SendAsync(factory, ipAddress, oid3, token).ConfigureAwait(false) ?? new byte[0];
            }

            // Position matters: indexes 0, 1 and 2 hold the replies for the first, second and
            // third maintenance OIDs.
            var rawDataList = new List<byte[]>() { rawData, rawData2, rawData3 };

            var parser = new BrInfoMaintenanceParser();
            return parser.Parse(this.OrderList, this.IsEnableDisplyaLifePageCount, rawDataList);
        }
    }
}
