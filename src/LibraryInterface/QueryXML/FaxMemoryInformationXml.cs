/*
 * Converts a FaxMemoryInformation result into an XML-serializable tree rooted at
 * FaxMemoryInformation, then turns that tree into a string. The tree holds the receive mode, made
 * of the current mode and a list of supported modes, and the receive counts with their state.
 * ToXmlString calls ToXml and then the shared IXml Serialize extension, so the element names come
 * from the XmlElement attributes on these classes. ToXml never sets FormatVersion, so it keeps its
 * initial value "1.0".
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    /// <summary>
    /// FaxMemoryInformationXmlのクラス
    /// </summary>
    [XmlRoot(ElementName = "FaxMemoryInformation")]
    public class FaxMemoryInformationXml : IXml
    {        
        /// <summary>
        /// 受信モードフィールド
        /// </summary>
        [XmlElement(ElementName = "ReceivedMode")]
        public ReceivedMode ReceivedMode { get; set; }

        /// <summary>
        /// ファクス受信件数フィールド
        /// </summary>
        [XmlElement(ElementName = "FaxMemoryCount")]
        public FaxMemoryCount FaxMemoryCount { get; set; }

        /// <summary>
        /// 書式バージョンフィールド
        /// </summary>
        [XmlElement(ElementName = "FormatVersion")]
        public string FormatVersion { get; set; } = "1.0";
    }

    /// <summary>
    /// ReceivedModeのクラス
    /// </summary>
    [XmlRoot(ElementName = "ReceivedMode")]
    public class ReceivedMode
    {
        /// <summary>
        /// 現在の受信モードフィールド
        /// </summary>
        [XmlElement(ElementName = "CurrentMode")]
        public FaxMemoryReceivedModeType CurrentMode { get; set; }

        /// <summary>
        /// サポート受信モードフィールド
        /// </summary>
        [XmlElement(ElementName = "SupportModes")]
        public SupportModes SupportModes { get; set; }
    }

    /// <summary>
    /// SupportModesのクラス
    /// </summary>
    [XmlRoot(ElementName = "SupportModes")]
    public class SupportModes
    {
        /// <summary>
        /// サポート受信モードフィールド
        /// </summary>
        [XmlElement(ElementName = "Mode")]
        public List<FaxMemoryReceivedModeType> Mode { get; set; }
    }


    /// <summary>
    /// FaxMemoryCountのクラス
    /// </summary>
    [XmlRoot(ElementName = "FaxMemoryCount")]
    public class FaxMemoryCount
    {
        /// <summary>
        /// 現在受信可能件数フィールド
        /// </summary>
        [XmlElement(ElementName = "Current")]
        public int Current { get; set; }

        /// <summary>
        /// 新規受信可能件数フィールド
        /// </summary>
        [XmlElement(ElementName = "New")]
        public int New { get; set; }

        /// <summary>
        /// 最大受信可能件数フィールド
        /// </summary>
        [XmlElement(ElementName = "Max")]
        public int Max { get; set; }

        /// <summary>
        /// 状態フィールド
        /// </summary>
        [XmlElement(ElementName = "State")]
        public FaxMemoryState State { get; set; }
    }


    /// <summary>
    /// FaxMemoryInformationXmlの汎用ロジッククラス
    /// </summary>
    public static class FaxMemoryInformationXmlHelper
    {
        /// <summary>
        /// Entry point for the fax memory query: it builds the XML object with ToXml and serializes
        /// it through IXmlHelper.Serialize.
        /// </summary>
        public static string ToXmlString(this FaxMemoryInformation self)
        {
            return self.ToXml().Serialize();
        }

        /// <summary>
        /// Both FaxMemoryReceiveCount and FaxMemoryReceivedMode are dereferenced without checks, so
        /// the source must have both set.
        /// </summary>
        public static FaxMemoryInformationXml ToXml(this FaxMemoryInformation self)
        {
            // Counts are renamed on the way: CurrentReceiveCount goes to Current, NewReceiveCount
            // to New and MaxReceiveCount to Max; State passes through unchanged.
            var faxMemoryCount = new FaxMemoryCount()
            {
                Current     = self.FaxMemoryReceiveCount.CurrentReceiveCount,
                New         = self.FaxMemoryReceiveCount.NewReceiveCount,
                Max         = self.FaxMemoryReceiveCount.MaxReceiveCount,
                State       = self.FaxMemoryReceiveCount.State
            };
            // ToList copies the supported modes into a new list, so later edits to the XML object
            // do not reach the source sequence. Each mode becomes a repeated Mode element under
            // SupportModes.
            var receivedMode = new ReceivedMode()
            {
                CurrentMode = self.FaxMemoryReceivedMode.CurrentMode,
                SupportModes = new SupportModes()
                {
                    Mode= self.FaxMemoryReceivedMode.SupportedModes.ToList()
                }
            };

            return new FaxMemoryInformationXml()
            {
                ReceivedMode = receivedMode,
                FaxMemoryCount = faxMemoryCount
            };
        }
    }
}
