/*
 * Paper count for one tray. It tags the inherited maximum and current numbers with a PaperTrayType
 * and does not validate their range.
 */
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class PaperSupplyStatus : SupplyStatusCommon
    {
        public PaperSupplyStatus(PaperTrayType paperTrayType, int maxNum, int currentNum)
            : base(maxNum, currentNum)
        {
            PaperTray = paperTrayType;
        }

        /// <summary>
        /// 給紙トレイのタイプを取得します。
        /// </summary>
        [DataMember]
        public PaperTrayType PaperTray { get; set; }
    }
}
