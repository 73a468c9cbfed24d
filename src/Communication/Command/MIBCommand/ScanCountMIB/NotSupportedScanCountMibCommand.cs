/*
 * Stands in for devices that cannot report scan counts. It meets the scan-count command interface
 * and the not-supported marker interface, so callers can hold it like any other scan-count
 * command. Querying it fails at once, with no network traffic.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB {
    /// <summary>
    /// スキャンカウント取得非対応コマンドを提供します。
    /// </summary>
    public class NotSupportedScanCountMibCommand : IScanCountMibCommand, INotSupportedCommand {
        /// <summary>
        /// スキャンカウント取得非対応コマンドを実行します。
        /// </summary>
        /// <param name="factory">クエリにて通信に使用するBrNetworkClientFactoryのインスタンス</param>
        /// <param name="ipAddress">クエリ対象デバイスのIPAddressインスタンス</param>
        /// <param name="token">タスクをキャンセルするためのCancellationTokenインスタンス</param>
        /// <returns>スキャンカウント情報</returns>
        public Task<List<ScanCountInformation>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, Nullable<System.Threading.CancellationToken> token = null) {
            // No argument is read and nothing is sent, so every call gives the caller a
            // NotSupportedException instead of a list.
            throw new NotSupportedException();
        }
    }
}
