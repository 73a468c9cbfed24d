/*
 * A smaller disposable device contract. It offers only a firmware query, a diagnosis query and
 * SetCurrentTime, each async with an optional cancellation token.
 */
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Device
{
    public interface ISimpleDevice : IDisposable
    {
        Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null);
        Task<DiagnosisData> QueryDiagnosisInformation(CancellationToken? token = null);
        Task<bool> SetCurrentTime(CancellationToken? token = null);
    }
}
