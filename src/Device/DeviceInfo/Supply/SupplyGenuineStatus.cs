/*
 * Records the colour and genuine-check state of a supply, which is not a count.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class SupplyGenuineStatus : SupplyStatusCommon
    {
        /// <summary>
        /// 純正消耗品の色を取得します。
        /// </summary>
        [DataMember]
        public SupplyGenuineColorType GenuineColorType { get; set; }

        /// <summary>
        /// 純正消耗品の判別状態を取得します。
        /// </summary>
        [DataMember]
        public SupplyGenuineType GenuineType { get; set; }

        /// <summary>
        /// MaxNum and CurrentNum start at 0 for every instance; only their setters can change them.
        /// </summary>
        public SupplyGenuineStatus(SupplyGenuineColorType color, SupplyGenuineType genuine)
            : base(0, 0)
        {
            GenuineColorType = color;
            GenuineType = genuine;
        }
    }
}
