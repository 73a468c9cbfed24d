/*
 * Serializable bundle describing a network device. It holds a destination string, its
 * DeviceInformation, the serializable forms of the status, scan count and fax memory MIB commands,
 * and a communication timeout. It carries data only and has no behaviour. Until they are set, the
 * reference members are null and the timeout is zero.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;

namespace Norvirex.AppDevKit.Query2.Device.Network
{
    [DataContract]
    public class NetworkDeviceDeviceSerializableObject : SerializableObject
    {
        /// <summary>
        /// A plain string serialized like the other members; it takes no part in any logic here.
        /// </summary>
        [DataMember]
        public string Destination { get; set; }

        /// <summary>
        /// 機器情報を取得します。
        /// </summary>
        [DataMember]
        public DeviceInformation DeviceInformation { get; set; }

        /// <summary>
        /// ステータス情報を取得するコマンドを取得します。
        /// </summary>
        [DataMember]
        public StatusInformationMibCommandSerializableObject StatusInformationMibCommand { get; set; }

        /// <summary>
        /// スキャン枚数を取得するMIBコマンドを取得します。
        /// </summary>
        [DataMember]
        public ScanCountMIBSerializableObject ScanCountMIB { get; set; }

        /// <summary>
        /// ファックス用のメモリ情報を取得するMIBコマンドを取得します。
        /// </summary>
        [DataMember]
        public FaxMemoryInformationMIBSerializableObject FaxMemoryInformationMIB { get; set; }

        /// <summary>
        /// 通信のタイムアウトを取得します。
        /// </summary>
        [DataMember]
        public System.TimeSpan CommunicationTimeout { get; set; }
    }
}
