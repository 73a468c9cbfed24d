/*
 * Life page counts with a support flag and a low-warning flag. CreateNotSupported gives false, 0,
 * 0 and false. Create always marks the status as supported.
 */
using System.Runtime.Serialization;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    /// <summary>
    /// 寿命ページ数状態
    /// </summary>
    [DataContract]
    public class LifePageStatus : SupplyStatusCommon
    {
        public LifePageStatus(bool isSupported, int maxNum, int currentNum, bool isLowLifePage)
            : base(maxNum, currentNum)
        {
            IsSupported = isSupported;
            IsLowLifePage = isLowLifePage;
        }

        /// <summary>
        /// サポートの有無
        /// </summary>
        [DataMember]
        public bool IsSupported { get; set; }

        /// <summary>
        /// 残量警告状態
        /// </summary>
        [DataMember]
        public bool IsLowLifePage { get; set; }

        public static LifePageStatus CreateNotSupported()
        {
            return new LifePageStatus(false, 0, 0, false);
        }

        /// <summary>
        /// The isHyphenDisplayedInDevice argument is stored as IsLowLifePage.
        /// </summary>
        public static LifePageStatus Create(int maxNum, int currentNum, bool isHyphenDisplayedInDevice)
        {
            return new LifePageStatus(true, maxNum, currentNum, isHyphenDisplayedInDevice);
        }
    }
}
