/*
 * Reads the device's current status message as text, trying two sources in order. The first reads
 * a vendor alert-description OID and decodes it as UTF-8. Only if that yields null does the second
 * run: it asks CodeSetMIBCommand for the device's character set, then decodes the standard printer
 * alert description with it.
 */
using System;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB.CodeSetMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB {
    /// <summary>
    /// ステータスメッセージ取得コマンドを提供します。
    /// </summary>
    public class StatusMessageMibCommand {
        public async Task<string> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, Nullable<System.Threading.CancellationToken> token = null) {
            var result = await this.QueryAsyncByBrInfoAlertStatusDescriptionMIB(factory, ipAddress, token).ConfigureAwait(false);
            // A non-null result, even an empty string, ends the search. A null result starts the
            // fallback, which sends one to three more requests, depending on how far the code-set
            // lookup gets.
            if (result == null) {
                result = await this.QueryAsyncByPrtAlertDescriptionByteArrayMIB(factory, ipAddress, token).ConfigureAwait(false);
            }

            // The result is null only when both sources yield null.
            return result;
        }

        private async Task<string> QueryAsyncByBrInfoAlertStatusDescriptionMIB(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, Nullable<System.Threading.CancellationToken> token = null) {
            var oid = new OID_BrInfoAlertStatusDescription();
            var byteArray = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
            // This source is always decoded as UTF-8, so it needs no code-set lookup.
            return byteArray != null ? new StringConverter().ConvertToString(byteArray, DeviceCharset.CHARASET_UTF8) : null;
        }

        private async Task<string> QueryAsyncByPrtAlertDescriptionByteArrayMIB(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, Nullable<System.Threading.CancellationToken> token = null) {
            var codeSet = await new CodeSetMIBCommand().QueryAsync(factory, ipAddress, token);
            // Without a known charset the bytes cannot be decoded, so the alert OID is not read at
            // all.
            if (codeSet == DeviceCharset.Unknown) {
                return null;
            }

            var oid = new OID_PrtAlertDescriptionByteArray();
            var byteArray = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
            return byteArray != null ? new StringConverter().ConvertToString(byteArray, codeSet) : null;
        }
    }
}
