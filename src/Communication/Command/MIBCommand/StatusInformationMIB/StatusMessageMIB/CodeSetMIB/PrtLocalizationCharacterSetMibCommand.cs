/*
 * Reads the character-set entry for one localization index and maps it to a DeviceCharset.
 * QueryRawDataAsync returns the raw number, and QueryAsync awaits it and hands it to
 * DeviceCharsetHelper.Change.
 */
using System;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB.CodeSetMIB {
    /// <summary>
    /// PrtLocalizationCharacterSetオブジェクトを操作するコマンドクラスを提供します。
    /// </summary>
    public class PrtLocalizationCharacterSetMibCommand {
        public Task<int?> QueryRawDataAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, int index, Nullable<System.Threading.CancellationToken> token = null) {
            // The index is built into the OID, so each localization row is read with its own OID.
            var oid = new OID_PrtLocalizationCharacterSet(index);
            return new SingleMibCommand().SendAsync(factory, ipAddress, oid, token);
        }

        public async Task<DeviceCharset> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, int index, Nullable<System.Threading.CancellationToken> token = null) {
            var rawData = await this.QueryRawDataAsync(factory, ipAddress, index, token).ConfigureAwait(false);
            // The raw value may be null and is passed on unchanged; the helper decides how it
            // maps.
            return DeviceCharsetHelper.Change(rawData);
        }
    }
}
