/*
 * Library-facing service with the same three members as ISimpleDevice: firmware and diagnosis
 * queries and SetCurrentTime. Each is async with an optional cancellation token, and the service
 * is released by Dispose.
 */
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    public interface ISimpleQueryService : IDisposable
    {
        /// Query firmware information
        Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null);

        Task<DiagnosisData> QueryDiagnosisInformation(CancellationToken? token = null);

        Task<bool> SetCurrentTime(CancellationToken? token = null);
    }
}
