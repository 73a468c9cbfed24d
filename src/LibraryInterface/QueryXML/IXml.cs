/*
 * Marker interface for XML root types, with extensions that serialize one through
 * XMLStringCreater.Create and read one back from a string with an XmlSerializer built for T.
 */
using System.Xml.Serialization;


namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    public interface IXml
    {

    }

    public static class IXmlHelper
    {
        public static string Serialize(this IXml self)
        {
            return XMLStringCreater.Create(self);
        }

        public static T Deserialize<T>(this string self) where T : IXml
        {
            using (var stringReader = new System.IO.StringReader(self))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(stringReader);
            }
        }

    }
}
