/*
 * Serializes any object to an XML string with an XmlSerializer built for its runtime type,
 * returning the StringWriter's contents.
 */
using System.IO;
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
	public static class XMLStringCreater
    {
        public static string Create(object obj)
        {
            XmlSerializer serializer;

            using (var sw = new StringWriter())
            {
                serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(sw, obj);

                return sw.ToString();
            }
        }
	}
}
