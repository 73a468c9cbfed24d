/*
 * Declares an internal class with no members beyond an empty public constructor.
 */
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    class DeviceInformationXml
    {
        public DeviceInformationXml()
        {
        }
    }
}
