using System;
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL;


namespace Norvirex.AppDevKit.Query2.Device.USB
{
    /// <summary>
    /// Only members marked DataMember take part in DataContract serialization, so a new property
    /// needs the attribute or it is dropped on round trip.
    /// </summary>
    [DataContract]
    public class USBDeviceDeviceSerializableObject : SerializableObject
    {
        [DataMember]
        public string Destination { get; set; }

        /// <summary>
        /// Vendor ("VID_xxxx"), product ("PID_xxxx") and interface of a device opened by WinUSB;
        /// null vendor for a device opened by its printer name (Destination).
        /// </summary>
        [DataMember]
        public string VenderName { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public DeviceInformation DeviceInformation { get; set; }

        [DataMember]
        public StatusInformationPJLCommandSerializableObject StatusInformationPJLCommand { get; set; }

        /// <summary>
        /// Serialized as a TimeSpan, so the receiving side gets the same duration with no unit
        /// conversion.
        /// </summary>
        [DataMember]
        public TimeSpan CommunicationTimeout { get; set; }
    }
}
