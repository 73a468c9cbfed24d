/*
 * Status of one ink or toner supply, combining base information, counts, a status type and two
 * life page statuses. The constructor reads MethodType and ModelNumber from the base information
 * and derives Color from its detailed type, so these values reflect the base information at
 * construction time only.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class InkTonnerSupplyStatus : BaseInfoedSupplyStatusCommon
    {
        public InkTonnerSupplyStatus(SuppliesBaseInformation baseInfo, SuppliesStatusType statusType, int maxNum, int currentNum, LifePageStatus isolifePageStatus = null, LifePageStatus coveragelifePageStatus = null)
            : base(baseInfo, maxNum, currentNum)
        {
            StatusType = statusType;
            // A missing life page status becomes a not-supported instance, so both properties are
            // non-null after construction.
            IsoLifePageStatus = isolifePageStatus ?? LifePageStatus.CreateNotSupported();
            CoverageLifePageStatus = coveragelifePageStatus ?? LifePageStatus.CreateNotSupported();
            // baseInfo must not be null; BaseInfo is dereferenced here.
            MethodType = BaseInfo.Method;
            ModelNumber = BaseInfo.SuppliesModelNumber;

            // Maps the detailed type to a colour. For example, CyanInkToner gives Cyan, while any
            // non-ink type, such as a paper entry, gives Unknown.
            Color = (baseInfo.DetailedType == SuppliesDetailedType.BlackInkToner) ? InkTonerColorType.Black
                  : (baseInfo.DetailedType == SuppliesDetailedType.CyanInkToner) ? InkTonerColorType.Cyan
                  : (baseInfo.DetailedType == SuppliesDetailedType.MagentaInkToner) ? InkTonerColorType.Magenta
                  : (baseInfo.DetailedType == SuppliesDetailedType.YellowInkToner) ? InkTonerColorType.Yellow
                  : InkTonerColorType.Unknown;
        }

        /// <summary>
        /// 残量のインク・トナー色を取得します。
        /// </summary>
        [DataMember]
        public InkTonerColorType Color { get; set; }

        /// <summary>
        /// 残量状態を取得または設定します。
        /// </summary>
        [DataMember]
        public SuppliesStatusType StatusType { get; set; }

        /// <summary>
        /// 消耗品機構方式を取得または設定します。
        /// </summary>
        [DataMember]
        public SuppliesMethodType MethodType { get; set; }

        /// <summary>
        /// インク・カートリッジ寿命ページ数を取得または設定します。
        /// </summary>
        [DataMember]
        public LifePageStatus IsoLifePageStatus { get; set; }

        /// <summary>
        /// インク・カートリッジカバレッジ寿命ページ数を取得または設定します。
        /// </summary>
        [DataMember]
        public LifePageStatus CoverageLifePageStatus { get; set; }

        /// <summary>
        /// 消耗品型番を取得または設定します。
        /// </summary>
        [DataMember]
        public string ModelNumber { get; set; }
    }
}
