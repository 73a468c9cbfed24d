// Stand-in for the outside Norvirex.AppDevKit.Common library: the DataContract base class of the
// objects that the Query2 library saves and restores. Only the members that the library calls.
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Norvirex.AppDevKit.Common
{
    /// <summary>
    /// Base of every object that is saved as DataContract XML.
    /// </summary>
    [DataContract]
    public class SerializableObject
    {
        /// <summary>
        /// Creates an object without a format version.
        /// </summary>
        public SerializableObject()
        {
        }

        /// <summary>
        /// Creates an object with the version of its data format (not kept by this stand-in).
        /// </summary>
        public SerializableObject(int version)
        {
        }

        /// <summary>
        /// Serializes an object, by its run-time type, to a DataContract XML string.
        /// </summary>
        public static string SerializeToXmlString(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            var serializer = new DataContractSerializer(obj.GetType());
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder))
            {
                serializer.WriteObject(writer, obj);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads an object of type T back from the XML string written by SerializeToXmlString.
        /// </summary>
        public static T DeserializeFrom<T>(string data) where T : class
        {
            if (data == null)
            {
                return null;
            }
            var serializer = new DataContractSerializer(typeof(T));
            using (var reader = XmlReader.Create(new StringReader(data)))
            {
                return serializer.ReadObject(reader) as T;
            }
        }
    }
}
