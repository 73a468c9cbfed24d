/*
 * Contract for querying a network device's supply statuses. It also exposes the supply order list,
 * whether life page counts can be displayed, and the supplies method type alongside the query.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB
{
    public interface IBrInfoMaintenancePrinterMibCommand
    {
        Task<List<ISupplyStatus>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null);

        List<SuppliesBaseInformation> OrderList { get; }

        bool IsEnableDisplyaLifePageCount { get; }
        SuppliesMethodType SuppiesMethod { get; }
    }
}
