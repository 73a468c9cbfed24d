/*
 * Wraps one network device behind SNMP MIB queries: every Query method hands the same client
 * factory and IP address to a command's QueryAsync and returns that command's result. The status,
 * scan-count and fax-memory commands are injected through the constructor and may be not-supported
 * implementations. Firmware, secure-function-lock and subscription commands are created fresh on
 * each call. QueryCapabilities inspects the injected command types to report which queries can
 * run, and CommunicationTimeout exposes the factory's connection timeout.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Network.Snmp;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface;

namespace Norvirex.AppDevKit.Query2.Device.Network
{
    using Communication.Command.MIBCommand;
    using FirmVersionMIB = Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FirmVersionMIB;
    using FaxMemoryInformationMIB = Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
    using SecureFunctionLockMIB = Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB;
    using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

    public class NetworkDevice : IDevice, IDisposable
    {
        private bool disposedValue;

        /// <summary>
        /// Arguments are stored without null checks. A null injected command therefore throws
        /// NullReferenceException only when its Query method is called, and it still counts as
        /// supported in QueryCapabilities.
        /// </summary>
        public NetworkDevice(
            Communication.Common.Factory.Network.IBrNetworkClientFactory factory,
            IBrIPAddress ipAddress,
            DeviceInformation deviceInfo,
            Communication.Command.MIBCommand.StatusInformationMIB.IStatusInformationMibCommand statusInformationMibCommand,
            Communication.Command.MIBCommand.ScanCountMIB.IScanCountMibCommand scanCountMibCommand,
            Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other.IFaxMemoryInformationMibCommand faxMemoryInfoMibCommand)
        {
            _Factory            = factory;
            IPAddress           = ipAddress;
            DeviceInformation   = deviceInfo;
            _StatusInformationMibCommand = statusInformationMibCommand;
            _ScanCountMibCommand = scanCountMibCommand;
            _FaxMemoryInformationMibCommand = faxMemoryInfoMibCommand;
        }


        ///<summary>
		/// Stores MIB status-collection command that may be injected as unsupported by MIB-model rules.
		/// <para>MIBモデル規則により未対応として差し替えられる可能性がある MIB ステータス取得コマンドを保持します。</para>
		/// </summary>
		public Communication.Command.MIBCommand.StatusInformationMIB.IStatusInformationMibCommand GetStatusInformationMibCommand()
        {
            return _StatusInformationMibCommand;
        }
        public Communication.Command.MIBCommand.ScanCountMIB.IScanCountMibCommand GetScanCountMibCommand()
        {
            return _ScanCountMibCommand;
        }
        public Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other.IFaxMemoryInformationMibCommand GetFaxMemoryInformationMibCommand()
        {
            return _FaxMemoryInformationMibCommand;
        }


        public IBrIPAddress IPAddress { get; }

        public DeviceInformation DeviceInformation { get; }

        /// <summary>
        /// The optional token is passed to the command unchanged. ConfigureAwait(false) keeps the
        /// continuation off any captured synchronization context, so these methods can be awaited
        /// from UI code without marshalling back.
        /// </summary>
        public async Task<StatusInformation>    QueryStatus(CancellationToken? token = null)
        {
            return await _StatusInformationMibCommand.QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        public async Task<Device.DeviceInfo.FirmwareInfo.FirmwareInformation>   QueryFirmwareInformation(CancellationToken? token = null)
        {
            // A new command instance per call means nothing is carried over between firmware
            // queries on this device.
            FirmVersionMIB.FirmVersionMibCommand command = new FirmVersionMIB.FirmVersionMibCommand();
            return await command.QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        public async Task<List<ScanCountInfo.ScanCountInformation>> QueryScanCount(CancellationToken? token = null)
        {
            return await _ScanCountMibCommand.QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        public async Task<FaxMemoryInformationMIB.FaxMemoryInformation>  QueryFaxMemoryInformation(CancellationToken? token = null)
        {
            return await _FaxMemoryInformationMibCommand.QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        public async Task<SecureFunctionLockMIB.SecureFucntionLockInformation> QuerySecureFunctionLockInformation(CancellationToken? token = null)
        {
            var command = new SecureFunctionLockMIB.SecureFucntionLockMibCommand();
            return await command.QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        public async Task<DeviceInfo.SubscInfo.SubscInformation> QuerySubscInfo(CancellationToken? token = null)
        {
            // This query has no QueryParam, so QueryCapabilities never reports it even though it
            // is always callable.
            return await new SubscInformationMibComamnd().QueryAsync(_Factory, IPAddress, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends one MIB request for the subscription-capability OID through SingleMibCommand and
        /// wraps the raw result in SubscInformation. It is not injected, so it cannot be swapped
        /// for a not-supported command.
        /// </summary>
        public class SubscInformationMibComamnd
        {
            public async Task<DeviceInfo.SubscInfo.SubscInformation> QueryAsync(Communication.Common.Factory.Network.IBrNetworkClientFactory factory, Communication.Network.Connection.IF.IBrIPAddress ipAddress, CancellationToken? token = null)
            {
                var command = new Communication.Command.MIBCommand.Utility.SingleMibCommand();

                var result = await command.SendAsync(
                    factory,
                    ipAddress,
                    new Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs.OID_BrInfoSubscCapability(),
                    token).ConfigureAwait(false);

                return new DeviceInfo.SubscInfo.SubscInformation(result);
            }
        }

        //　Query実行可否の項目を追加値返却する
        public IEnumerable<QueryParam> QueryCapabilities
        {
            get
            {
                // Firmware and secure function lock are always listed, because their commands are
                // never replaced with not-supported ones in this class; status is listed unless
                // its injected command is a not-supported one.
                var qpList = new List<QueryParam>{ QueryParam.GetStatus       ,
                                                   QueryParam.GetFirmwareInfo  ,
                                                   QueryParam.GetSecureFunctionLockInfo
                                                  };
                // Worked case: if the status command is not-supported and the scan-count and fax
                // commands are both supported, the list ends as GetFirmwareInfo,
                // GetSecureFunctionLockInfo, GetScanCount, GetFaxMemoryInfo.
                if ( _StatusInformationMibCommand is Communication.Command.Common.INotSupportedCommand )
                {
                    qpList.Remove(QueryParam.GetStatus);
                }

                //　コマンドクラスの型によって、返却値をセットしていく
                if ( !(_ScanCountMibCommand is Communication.Command.Common.INotSupportedCommand) )
                {
                    qpList.Add(QueryParam.GetScanCount);
                }
                //　コマンドクラスの型によって、返却値をセットしていく
                if ( !(_FaxMemoryInformationMibCommand is Communication.Command.Common.INotSupportedCommand) )
                {
                    qpList.Add(QueryParam.GetFaxMemoryInfo);
                }

                // A new list is built on every get, so a caller that modifies it does not affect
                // later reads.
                return qpList;
            }
        }

        // MIB通信時のTimeoutを返却
        public TimeSpan CommunicationTimeout
        {
            // The timeout belongs to the shared factory rather than to any single command, so it
            // applies to every query this device makes.
            get { return _Factory.ConnectionTimeout; }
        }


        /// <summary>
        /// These getter-only properties are set only in the constructor, so the factory and
        /// commands cannot change over the device's lifetime.
        /// </summary>
        private Communication.Common.Factory.Network.IBrNetworkClientFactory _Factory
		{
			get;
		}
        private Communication.Command.MIBCommand.StatusInformationMIB.IStatusInformationMibCommand _StatusInformationMibCommand
		{
			get;
		}
        private Communication.Command.MIBCommand.ScanCountMIB.IScanCountMibCommand _ScanCountMibCommand
		{
			get;
		}
        private Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other.IFaxMemoryInformationMibCommand _FaxMemoryInformationMibCommand
		{
			get;
		}

        #region IDisposable Support
        protected virtual void Dispose (bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        // Implementation expected when the IDisposable pattern is implemented correctly.
        public void Dispose()
        {
            Dispose (true);
        }
        #endregion
    }
}
