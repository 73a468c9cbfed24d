/*
 * Reads the printer's current localization index, which CodeSetMIBCommand uses as the row index
 * for its character-set lookup.
 */
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB.CodeSetMIB {
    /// <summary>
    /// PrtGeneralCurrentLocalizationオブジェクトを操作するコマンドクラスを提供します。
    /// </summary>
    public class PrtGeneralCurrentLocalizationMibCommand {
        public Task<int?> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            var oid = new OID_PrtGeneralCurrentLocalization();
            // The task is returned without awaiting, so the caller gets the nullable result
            // unchanged. CodeSetMIBCommand treats a null as Unknown.
            return new SingleMibCommand().SendAsync(factory, ipAddress, oid, token);
        }
    }
}
