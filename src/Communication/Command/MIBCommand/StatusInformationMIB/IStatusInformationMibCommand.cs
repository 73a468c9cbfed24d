/*
 * Contract for querying a network device's status information at an IP address. It also gives
 * access to the maintenance-printer command used for supplies and to the local status message
 * object.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;

using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB
{
    public interface IStatusInformationMibCommand
    {
        Task<StatusInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null);

        /// <summary>
        /// Returns the maintenance-printer command object, so callers can read its supply order
        /// list and supplies method.
        /// </summary>
        IBrInfoMaintenancePrinterMibCommand GetBrInfoMaintenancePrinterMibCommand();

        ILocalStatusMessage GetLocalStatusMessage();
    }
}
