/*
 * Data-contract carrier for a maintenance-information command. CreateSerializableObject fills it
 * from a command. Create reads it back, using ClassName to pick the command type and the other
 * three members as constructor arguments.
 */
using System.Collections.Generic;

using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB {
    /// <summary>
    /// シリアライズに用いるオブジェクトを提供します｡
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class BrInfoMaintenaceMibSerializableObject : Norvirex.AppDevKit.Common.SerializableObject {
        /// <summary>
        /// BR-Info本体メンテナンス情報取得MIBコマンドのクラス名を取得または設定します。
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ClassName { get; set; }

        /// <summary>
        /// 消耗品の表示順を取得または設定します。
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<SuppliesBaseInformation> OrderList {
            // Holds the same list reference the command held, because the command's OrderList is
            // assigned here, not copied.
            get;
            set;
        }

        /// <summary>
        /// 寿命ページ数表示が有効かどうかを取得または設定します。
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IsEnableDisplyaLifePageCount {
            get;
            set;
        }

        /// <summary>
        /// 消耗品の残量取得方法を取得または設定します。
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SuppliesMethodType SuppliesMethod {
            // Restored values go straight into the command constructors, so any member left unset
            // after deserialisation reaches them as null or its default value.
            get;
            set;
        }
    }
}
