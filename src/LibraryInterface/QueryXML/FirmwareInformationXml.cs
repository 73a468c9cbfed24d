/*
 * Defines the XML shape for firmware details and the extension methods that fill it from
 * FirmwareInformation and FirmwareVersion and serialize it. The details are model name, serial,
 * destination spec and a list of firmware ID and version pairs. ToXMLString chains ToXML with
 * IXmlHelper.Serialize. The outer ToXML maps each firmware version through the FirmwareVersion
 * overload.
 */
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    /// <summary>
    /// Firm_Verのクラス
    /// </summary>
    [XmlRoot(ElementName = "FirmVersion")]
    public class FirmVersionXml
    {
        /// <summary>
        /// ファームIDフィールド
        /// </summary>
        [XmlElement(ElementName = "FirmID")]
        public string FirmID { get; set; }

        /// <summary>
        /// 機器ファーム版数フィールド
        /// </summary>
        [XmlElement(ElementName = "Version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// FirmVersionsのクラス
    /// </summary>
    [XmlRoot(ElementName = "FirmVersions")]
    public class FirmVersionsXml
    {
        /// <summary>
        /// Firm_Verフィールド
        /// </summary>
        [XmlElement(ElementName = "FirmVersion")]
        public List<FirmVersionXml> FirmVersion { get; set; }
    }

    /// <summary>
    /// FirmwareInformationXmlのクラス
    /// </summary>
    [XmlRoot(ElementName = "FirmwareInformation")]
    public class FirmwareInformationXml : IXml
    {
        /// <summary>
        /// 機種名フィールド
        /// </summary>
        [XmlElement(ElementName = "ModelName")]
        public string ModelName { get; set; }

        /// <summary>
        /// シリアル番号フィールド
        /// </summary>
        [XmlElement(ElementName = "Serial")]
        public string Serial { get; set; }

        /// <summary>
        /// 仕向地情報フィールド
        /// </summary>
        [XmlElement(ElementName = "Spec")]
        public string Spec { get; set; }

        /// <summary>
        /// ファーム情報フィールド
        /// </summary>
        [XmlElement(ElementName = "FirmVersions")]
        public FirmVersionsXml FirmVersions { get; set; }

        /// <summary>
        /// 書式バージョンフィールド
        /// </summary>
        [XmlElement(ElementName = "FormatVersion")]
        public string FormatVersion { get; set; } = "1.0";
    }

    /// <summary>
    /// FirmwareInformationXmlの汎用ロジッククラス
    /// </summary>
    public static class FirmwareInformationXmlHelper
    {
        /// <summary>
        /// Serialization goes through the shared IXml helper, and FormatVersion stays at its
        /// default "1.0".
        /// </summary>
        public static string ToXMLString(this FirmwareInformation self)
        {
            return self.ToXML().Serialize();
        }

        public static FirmwareInformationXml ToXML(this FirmwareInformation self)
        {
            // Each FirmwareVersion becomes one FirmVersion element. Because XmlElement sits on the
            // list, the entries appear directly inside FirmVersions with no extra wrapper. An
            // empty source gives an empty list, while a null FirmVersions throws on Select.
            var firmVersions = new FirmVersionsXml() { FirmVersion = self.FirmVersions.Select(s => s.ToXML()).ToList() };
            // SerialNumber on the source maps to the Serial element, and the other values keep
            // their names.
            return new FirmwareInformationXml() { ModelName = self.ModelName, Serial = self.SerialNumber, Spec = self.Spec, FirmVersions = firmVersions };
        }

        /// <summary>
        /// Copies FirmID and Version as they stand.
        /// </summary>
        public static FirmVersionXml ToXML(this FirmwareVersion self)
        {
            return new FirmVersionXml() { FirmID = self.FirmID, Version = self.Version };
        }
    }
}
