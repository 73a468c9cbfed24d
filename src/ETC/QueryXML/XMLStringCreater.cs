/*
 * Turns any object into an XML string by serializing it into an in-memory StringWriter with an
 * XmlSerializer built for its runtime type.
 */
using System.IO;
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.ETC.QueryXML
{
    /// <summary>
    /// XML文字列作成のヘルパークラスです。
    /// </summary>
    public class XMLStringCreater
    {
        /// <summary>
        /// クエリーのXMLオブジェクトを元に、XMLの文字列を作成します。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>XMLの文字列</returns>
        public static string Create(object obj)
        {
            XmlSerializer serializer;

            using (var sw = new StringWriter())
            {
                // Because GetType() is used, derived types serialize with their own members, and a
                // null obj throws here.
                serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(sw, obj);

                return sw.ToString();
            }
        }
    }
}
