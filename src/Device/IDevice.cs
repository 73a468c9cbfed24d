/*
 * Contract for a queried device. It exposes its DeviceInformation and the QueryParam values it
 * supports, and offers async queries for status, firmware, scan counts, fax memory, secure
 * function lock and SubscInfo. Each query takes an optional, nullable cancellation token, and the
 * device is disposable.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Device
{
    public interface IDevice : IDisposable
    {
        DeviceInformation DeviceInformation { get; }
        Task<StatusInformation> QueryStatus(CancellationToken? token = null);
        Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null);
        Task<List<ScanCountInformation>> QueryScanCount(CancellationToken? token = null);
        Task<FaxMemoryInformation> QueryFaxMemoryInformation(CancellationToken? token = null);
        Task<SecureFucntionLockInformation> QuerySecureFunctionLockInformation(CancellationToken? token = null);
        Task<SubscInformation> QuerySubscInfo(CancellationToken? token = null);

        /// <summary>
        /// QueryParam has one member for each query here except QuerySubscInfo, which has none.
        /// </summary>
        IEnumerable<QueryParam> QueryCapabilities { get; }
    }
}
