/*
 * Builds the scan-count XML object from a list of per-source scan counts and serializes it through
 * IXmlHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    public static class ScanCountInformationXmlHelper
    {
        public static string ToXMLString(this List<ScanCountInformation> self)
        { return IXmlHelper.Serialize(self.ToXML()); }

        public static ScanCountInformationXml ToXML(this List<ScanCountInformation> self)
        {
            var sc = new ScanCountXml();
            // Only the first entry of each source type is used, and a source missing from the list
            // leaves its field null rather than zero.
            sc.ADF_simplex = self.FirstOrDefault(i => i.SourceType == ScanSourceType.ADF_Simplex)?.ScanCount.ToString();
            sc.ADF_duplex = self.FirstOrDefault(i => i.SourceType == ScanSourceType.ADF_Duplex)?.ScanCount.ToString();
            sc.Flatbed = self.FirstOrDefault(i => i.SourceType == ScanSourceType.FlatBed)?.ScanCount.ToString();
            return new ScanCountInformationXml { ScanCount = sc };
        }
    }
}
