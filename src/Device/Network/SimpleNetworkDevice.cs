/*
 * Query facade for one networked device at IPAddress, built on a client factory. Firmware
 * information comes from a MIB command, time sync uses another MIB command, and diagnosis runs a
 * PJL command over a connection created for each call. No connection is kept between calls, so
 * Dispose has nothing to release.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using CommunicationByPJL = Norvirex.AppDevKit.Query2.Communication.Network.PJL.CommunicationByPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DiagnosisPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Firmversion;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SyncDeviceDateTimeMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FirmVersionMIB;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;

namespace Norvirex.AppDevKit.Query2.Device.Network
{
    public class SimpleNetworkDevice : ISimpleDevice, IDisposable
    {
        private IBrNetworkClientFactory _Factory { get; }
        public IBrIPAddress IPAddress { get; }
        
        private IDiagnosisPJLCommand DiagnosisPJLCommand { get; }

        public SimpleNetworkDevice(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, IDiagnosisPJLCommand diagnosisPJLCommand = null)
        {
            _Factory = factory;
            IPAddress = ipAddress;
            // When no diagnosis command is injected, a default one is built with two null
            // arguments; injection lets a substitute be supplied.
            DiagnosisPJLCommand = diagnosisPJLCommand ?? new DiagnosisPJLCommand(null, null);
        }

        /// <summary>
        /// Nothing is held here, since each query creates and releases its own resources.
        /// </summary>
        public void Dispose()
        {
        }

        public Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null)
        {
            // A fresh command is made for each call. Its task is returned without awaiting, so any
            // failure reaches the caller's await.
            var cmd = new Communication.Command.MIBCommand.FirmVersionMIB.FirmVersionMibCommand();
            return cmd.QueryAsync(_Factory, IPAddress, token);
        }

        public async Task<Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis.DiagnosisData> QueryDiagnosisInformation(CancellationToken? token = null)
        {
            // The await must stay inside the using block; returning the task directly would
            // dispose the connection before the query finished.
            using (var comm = new CommunicationByPJL.NetworkCommunicationByPJL(_Factory, IPAddress))
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                return await DiagnosisPJLCommand.QueryAsync(comm, token).ConfigureAwait(false);
            }
        }

        public Task<bool> SetCurrentTime(CancellationToken? token = null)
        {
            var cmd = new SyncDeviceDateTimeMibCommand();
            // Returns the command's task unchanged; its bool result comes from SyncDateAsync.
            return cmd.SyncDateAsync(_Factory, IPAddress, token);
        }
    }
}
