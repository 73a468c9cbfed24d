/*
 * Identifies a supply by category, detailed type, mechanism method and an optional model number.
 * InkTonnerSupplyStatus copies Method and SuppliesModelNumber from here.
 */
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class SuppliesBaseInformation
    {
        /// <summary>
        /// method defaults to Unknown and the model number to null; DeviceInformationHelper relies
        /// on both defaults for paper entries.
        /// </summary>
        public SuppliesBaseInformation(SuppliesType type, SuppliesDetailedType detailedType, SuppliesMethodType method= SuppliesMethodType.Unknown,  string suppliesModelNumber = null)
        {
            Type = type;
            DetailedType = detailedType;
            SuppliesModelNumber = suppliesModelNumber;
            Method = method;
        }

        /// <summary>
        /// 消耗品の種類を取得します。
        /// </summary>
        [DataMember]
        public SuppliesType Type { get; set; }

        /// <summary>
        /// 消耗品の詳細種類を取得します。
        /// </summary>
        [DataMember]
        public SuppliesDetailedType DetailedType { get; set; }

        /// <summary>
        /// 消耗品の型番を取得します。
        /// </summary>
        [DataMember]
        public string SuppliesModelNumber { get; set; }

        /// <summary>
        /// 消耗品機構方式を取得します。
        /// </summary>
        [DataMember]
        public SuppliesMethodType Method { get; set; }
    }
}
