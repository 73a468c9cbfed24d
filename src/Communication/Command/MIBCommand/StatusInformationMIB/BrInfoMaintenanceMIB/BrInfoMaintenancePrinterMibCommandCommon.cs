/*
 * Shared base for the maintenance-information commands. It stores the three constructor settings
 * in read-only properties and leaves QueryAsync to each subclass. Because every command exposes
 * the same three values through the interface, the builder can serialise any of them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB {
    public abstract class BrInfoMaintenancePrinterMibCommandCommon : IBrInfoMaintenancePrinterMibCommand {
        public BrInfoMaintenancePrinterMibCommandCommon(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, SuppliesMethodType suppiesMethod) {
            // The list is stored by reference, so changes the caller makes to it afterwards are
            // seen by later queries.
            this.OrderList = orderList;
            this.IsEnableDisplyaLifePageCount = isEnableDisplyaLifePageCount;
            this.SuppiesMethod = suppiesMethod;
        }

        public List<SuppliesBaseInformation> OrderList {
            get;
            private set;
        }

        /// <summary>
        /// Each subclass chooses which OIDs to read and how to pass the replies to the parser.
        /// </summary>
        public abstract Task<List<ISupplyStatus>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null);

        public bool IsEnableDisplyaLifePageCount {
            get;
            private set;
        }

        public Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.SuppliesMethodType SuppiesMethod {
            get;
            private set;
        }
    }
}
