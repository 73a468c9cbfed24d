/*
 * Carries a class name, a device type and a culture through data-contract serialization. The
 * culture travels as its name, and the private CultureName property rebuilds it on read.
 */
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using System.Globalization;
using System.Runtime.Serialization;

namespace Norvirex.AppDevKit.Query2.Communication.Command.Common.Message
{
    [DataContract]
    public class LocalStatusMessageSerializableObject:SerializableObject
    {
        [DataMember]
        public string ClassName { get; set; }

        [DataMember]
        public DeviceType DeviceType { get; set; }

        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// The culture is saved by its name, since CultureInfo is no data contract.
        /// </summary>
        [DataMember]
        private string CultureName
        {
            get => CultureInfo?.Name;
            // A null name gives back a null culture. A name the runtime does not recognize makes
            // the CultureInfo constructor throw while deserializing.
            set => CultureInfo = value == null ? null : new CultureInfo(value);
        }
    }
}
