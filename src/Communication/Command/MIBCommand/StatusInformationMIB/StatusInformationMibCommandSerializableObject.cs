/*
 * Data-contract snapshot of a status-information MIB command, produced and consumed by
 * StatusInformationMibCommandCreater.
 */
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB;
using System.Runtime.Serialization;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB
{
    [DataContract]
    public class StatusInformationMibCommandSerializableObject : SerializableObject
    {
        /// <summary>
        /// Short type name of the saved command; Create uses it to choose between the V3 and V2
        /// rebuild paths and returns null for anything else.
        /// </summary>
        [DataMember]
        public string ClassName
        {
            get;
            set;
        }
        [DataMember]
        public BrInfoMaintenaceMibSerializableObject BrInfoMaintenaceMibSerializableObject
        {
            get;
            set;
        }
        [DataMember]
        public LocalStatusMessageSerializableObject LocalStatusMessageSerializableObject
        {
            get;
            set;
        }
    }
}
