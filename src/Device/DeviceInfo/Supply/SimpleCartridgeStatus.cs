/*
 * Ink status that also holds separate cartridge and tank remaining amounts. The top-level maximum
 * and current values are still passed to the base class.
 */
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class SimpleCartridgeStatus : InkTonnerSupplyStatus
    {
        public SimpleCartridgeStatus(SuppliesBaseInformation baseInfo, SuppliesStatusType statusType, int maxNum, int currentNum, InkTonnerRemainInformation cartridge, InkTonnerRemainInformation tank, LifePageStatus isolifePageStatus = null, LifePageStatus coveragelifePageStatus = null)
            : base(baseInfo, statusType, maxNum,currentNum, isolifePageStatus, coveragelifePageStatus)
        {
            // The base constructor has already stored this same value.
            StatusType = statusType;
            Cartridge = cartridge;
            // cartridge and tank are stored as given; unlike the life page statuses, null gets no
            // default.
            Tank = tank;
        }

        /// <summary>
        /// カートリッジを取得または設定します。
        /// </summary>
        [DataMember]
        public InkTonnerRemainInformation Cartridge { get; set; }

        /// <summary>
        /// タンク残量を取得します。
        /// </summary>
        [DataMember]
        public InkTonnerRemainInformation Tank { get; set; }
    }
}
