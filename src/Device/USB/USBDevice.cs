/*
 * USBDevice holds an opened PJL link, fixed device information and an injected status command.
 * Status goes through that command, and firmware through a new PJL command each call. Scan count,
 * fax memory and secure function lock throw NotSupportedException, and subscription information is
 * null. SimpleUSBDevice uses the same kind of link for firmware, diagnosis and clock sync. Each
 * class disposes its link when disposed, so it owns the link it is given.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.FirmVersionPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.USB;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface;

namespace Norvirex.AppDevKit.Query2.Device.USB
{
    /// <summary>
    /// Queries one device over PJL on its USB link. Only status and firmware exist over PJL; the
    /// other queries are not supported.
    /// </summary>
    public class USBDevice : IDevice, IDisposable
    {
        /// <summary>
        /// Stores its arguments as given. The communication is disposed with this device, so the
        /// caller must not dispose it separately.
        /// </summary>
        public USBDevice(
            BrUsbClilentFactoryData factoryData,
            UsbCommunicationByPJL communication,
            DeviceInformation deviceInformation,
            IStatusInformationPJLCommand statusInformationPJLCommand)
        {
            FactoryData = factoryData;
            _Communication = communication;
            DeviceInformation = deviceInformation;
            StatusInformationPJLCommand = statusInformationPJLCommand;
        }

        private readonly UsbCommunicationByPJL _Communication;

        /// <summary>
        /// What the USB link was opened with.
        /// </summary>
        public BrUsbClilentFactoryData FactoryData { get; }

        public DeviceInformation DeviceInformation { get; }

        public IStatusInformationPJLCommand StatusInformationPJLCommand { get; }

        /// <summary>
        /// The time each PJL query waits for its reply.
        /// </summary>
        public TimeSpan CommunicationTimeout => _Communication.CommunicationTimeout;

        /// <summary>
        /// Only these two queries work. Calling the other three throws.
        /// </summary>
        public IEnumerable<QueryParam> QueryCapabilities => new List<QueryParam> { QueryParam.GetStatus, QueryParam.GetFirmwareInfo };

        public Task<StatusInformation> QueryStatus(CancellationToken? token = null)
        {
            // Whether USTATUS or BRDEVSTATUS is sent depends on which command the caller injected.
            return StatusInformationPJLCommand.QueryAsync(_Communication, token);
        }

        public Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null)
        {
            return new FirmVersionPJLCommand().QueryAsync(_Communication, token);
        }

        public Task<List<ScanCountInformation>> QueryScanCount(CancellationToken? token = null)
        {
            // The method is not async, so the exception is thrown at the call itself, before any
            // await. The same holds for the next two methods.
            throw new NotSupportedException();
        }

        public Task<FaxMemoryInformation> QueryFaxMemoryInformation(CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }

        public Task<SecureFucntionLockInformation> QuerySecureFunctionLockInformation(CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// PJL has no subscription information.
        /// </summary>
        public Task<SubscInformation> QuerySubscInfo(CancellationToken? token = null)
        {
            // Returns a null result rather than an object with every flag false, so callers have
            // to check for null.
            return Task.FromResult<SubscInformation>(null);
        }

        public void Dispose()
        {
            // Disposing ends the link that both queries use; later queries would run on a disposed
            // communication.
            _Communication.Dispose();
        }
    }

    /// <summary>
    /// Firmware, diagnosis and clock sync of one device over PJL on its USB link.
    /// </summary>
    public class SimpleUSBDevice : ISimpleDevice
    {
        private readonly UsbCommunicationByPJL _Communication;

        /// <summary>
        /// Takes ownership of the communication, which Dispose releases.
        /// </summary>
        public SimpleUSBDevice(UsbCommunicationByPJL communication)
        {
            _Communication = communication;
        }

        public Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null)
        {
            return new FirmVersionPJLCommand().QueryAsync(_Communication, token);
        }

        public Task<LibraryInterface.ETC.Diagnosis.DiagnosisData> QueryDiagnosisInformation(CancellationToken? token = null)
        {
            return new Communication.Command.PJLCommand.DiagnosisPJL.DiagnosisPJLCommand().QueryAsync(_Communication, token);
        }

        public Task<bool> SetCurrentTime(CancellationToken? token = null)
        {
            // The returned bool is whatever the sync command reports; the method does not check
            // it.
            return new Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL.SyncDeviceDateTimePJLCommand().SetCurrentTimeAsync(_Communication, token);
        }

        public void Dispose()
        {
            _Communication.Dispose();
        }
    }
}
