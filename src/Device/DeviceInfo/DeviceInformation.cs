/*
 * Serializable description of a device: its type, the list of its supplies, whether life page
 * counts can be shown, and the supplies mechanism. Because the constructor is private, instances
 * come only from the two static factories. The scanner factory fixes an empty list, false and
 * Unknown. The printer factory passes its arguments through.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo
{
    [DataContract]
    public class DeviceInformation : SerializableObject
    {
        /// <summary>
        /// デバイスのタイプを取得します。
        /// </summary>
        [DataMember]
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// 消耗品情報一覧を取得します。
        /// </summary>
        [DataMember]
        public List<SuppliesBaseInformation> SupplyBaseInformationList { get; set; }

        /// <summary>
        /// インク・カートリッジが寿命ページ数の表示可能かを示す値を取得します。
        /// </summary>
        [DataMember]
        public bool IsEnableDisplayLifePageCount { get; set; }

        /// <summary>
        /// 消耗品機構方式を取得します。
        /// </summary>
        [DataMember]
        public SuppliesMethodType SuppliesMethod { get; set; }

        /// <summary>
        /// A null list is replaced here, so SupplyBaseInformationList is never null right after
        /// construction, though its public setter can still assign null.
        /// </summary>
        private DeviceInformation(DeviceType deviceType, List<SuppliesBaseInformation> supplyBaseInformationList, bool isEnableDisplayLifePageCount, SuppliesMethodType suppliesMethodType)
        {
            DeviceType = deviceType;
            SupplyBaseInformationList = supplyBaseInformationList ?? new List<SuppliesBaseInformation>();
            IsEnableDisplayLifePageCount = isEnableDisplayLifePageCount;
            SuppliesMethod = suppliesMethodType;
        }

        public static DeviceInformation CreateScannerDeviceInformation()
        {
            // The list is empty, display is disabled and the method is Unknown, whatever the
            // device reports.
            return new DeviceInformation(DeviceType.SCANNER, new List<SuppliesBaseInformation>(), false, SuppliesMethodType.Unknown);
        }

        /// <summary>
        /// deviceType is not checked, so passing SCANNER here gives a scanner entry with the
        /// supplied list.
        /// </summary>
        public static DeviceInformation CreatePrinterDeviceInformation(DeviceType deviceType, List<SuppliesBaseInformation> supplyBaseInformationList, bool isEnableDisplayLifePageCount, SuppliesMethodType suppliesMethodType)
        {
            return new DeviceInformation(deviceType, supplyBaseInformationList, isEnableDisplayLifePageCount, suppliesMethodType);
        }
    }
}
