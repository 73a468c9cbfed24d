/*
 * Finds the character set the device uses for status messages in two steps. It reads the index of
 * the current localization, then reads the character set stored at that index.
 */
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB.CodeSetMIB {
    /// <summary>
    /// ステータスメッセージのプロトコルで通信の際に使用する文字コードを取得するコマンドを操作するコマンドクラスを提供します。
    /// </summary>
    public class CodeSetMIBCommand {
        public async Task<DeviceCharset> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            var index = await new PrtGeneralCurrentLocalizationMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            // With no index there is nothing to look up, so the second request is skipped and
            // Unknown is returned.
            if (!index.HasValue) {
                return DeviceCharset.Unknown;
            }

            return await new PrtLocalizationCharacterSetMibCommand().QueryAsync(factory, ipAddress, index.Value, token).ConfigureAwait(false);
        }
    }
}
