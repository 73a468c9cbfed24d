using System;
using System.Runtime.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// Serializable data for the instance type.
    /// </summary>
    [DataContract]
    internal class QuerySerializableObject : AppDevKit.Common.SerializableObject
    {
        /// Version of the data format
        private const int VERSION = 1;

        /// <summary>
        /// Capability extradata on serialization
        /// The concrete type for the data is a trivial to be determined at the receiving party.
        /// </summary>
        [DataMember]
        public string ExtraData { get; set; }

        /// <summary>
        /// A capability that comes back dullish name at the time of serialization of class names.
        /// </summary>
        [DataMember]
        public string DeviceClassName { get; set; }

        /// <summary>
        /// Leaves both properties null and does not pass VERSION to the base class.
        /// </summary>
        public QuerySerializableObject()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceClassName">Name of the serializable class.</param>
        /// <param name="extraData">Capability value extra data to store. Provides a how to deserialize.</param>
        internal QuerySerializableObject(string deviceClassName, object extraData) : base(VERSION)
        {
            // extraData is stored as an XML string so the receiving side can choose the concrete
            // type, using DeviceClassName as the hint.
            ExtraData = AppDevKit.Common.SerializableObject.SerializeToXmlString(extraData);
            DeviceClassName = deviceClassName;
        }
    }
}
