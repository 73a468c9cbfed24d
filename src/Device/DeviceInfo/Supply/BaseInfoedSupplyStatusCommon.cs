/*
 * Abstract supply status that adds a SuppliesBaseInformation to the maximum and current counts.
 */
using System.Runtime.Serialization;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public abstract class BaseInfoedSupplyStatusCommon : SupplyStatusCommon
    {
        public BaseInfoedSupplyStatusCommon(SuppliesBaseInformation baseInfo, int maxNum, int currentNum)
            : base(maxNum, currentNum)
        {
            // Assigned before the derived constructor bodies run, so InkTonnerSupplyStatus can
            // read BaseInfo there.
            BaseInfo = baseInfo;
        }
        /// <summary>
        /// 消耗品の基本情報を取得します。
        /// </summary>
        [DataMember]
        protected SuppliesBaseInformation BaseInfo { get; set; }
    }
}
