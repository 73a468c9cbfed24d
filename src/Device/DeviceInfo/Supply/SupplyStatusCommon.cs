/*
 * Abstract root of all supply statuses, holding serialized maximum and current integers. Nothing
 * checks that current stays within 0 and the maximum.
 */
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public abstract class SupplyStatusCommon : ISupplyStatus
    {
        /// <summary>
        /// 最大値を表す値を取得します。
        /// </summary>
        [DataMember]
        public int MaxNum { get; set; }

        /// <summary>
        /// 残量値を取得します。
        /// </summary>
        [DataMember]
        public int CurrentNum { get; set; }

        public SupplyStatusCommon(int maxNum, int currentNum)
        {
            MaxNum = maxNum;
            CurrentNum = currentNum;
        }
    }
}
