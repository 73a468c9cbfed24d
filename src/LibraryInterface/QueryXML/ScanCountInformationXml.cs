using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    /// <summary>
    /// ScanCountInformationXmlのクラス
    /// </summary>
    [XmlRoot(ElementName = "ScanCountInformation")]
    public class ScanCountInformationXml : IXml
    {
        /// <summary>
        /// スキャンカウントフィールド
        /// </summary>
        [XmlElement(ElementName = "ScanCount")]
        public ScanCountXml ScanCount { get; set; }

        /// <summary>
        /// 書式バージョンフィールド
        /// </summary>
        [XmlElement(ElementName = "FormatVersion")]
        public string FormatVersion { get; set; } = "1.0";
    }

    /// <summary>
    /// ScanCountのクラス
    /// </summary>
    [XmlRoot(ElementName = "ScanCount")]
    public class ScanCountXml
    {
        /// <summary>
        /// ADF simplexフィールド
        /// </summary>
        [XmlElement(ElementName = "ADF_simplex")]
        public string ADF_simplex { get; set; }

        /// <summary>
        /// Flatbedフィールド
        /// </summary>
        [XmlElement(ElementName = "Flatbed")]
        public string Flatbed { get; set; }

        /// <summary>
        /// ADF duplexフィールド
        /// </summary>
        [XmlElement(ElementName = "ADF_duplex")]
        public string ADF_duplex { get; set; }


    }

}
