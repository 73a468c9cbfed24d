using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using System.Collections.Generic;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    /// <summary>
    /// SDKパッケージデータ構造でのステータス情報です。
    /// </summary>
    public class SdkDeviceStatusInformation
    {
        /// <summary>
        /// Status code.
        /// </summary>
        public int StatusCode { get; }

        /// <summary>
        /// Status meessage.
        /// </summary>
        public string StatusMessage { get; }

        /// <summary>
        /// Status type.
        /// </summary>
        public StatusType Status { get; }

        /// <summary>
        /// 消耗品情報リスト
        /// </summary>
        public List<SdkInkTonerInformation> InkTonerList { get; }

        /// <summary>
        /// 消耗品情報
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="statusMessage">ステータスメッセージ</param>
        /// <param name="status">ステータス</param>
        /// <param name="inkTonerList">消耗品情報リスト</param>
        public SdkDeviceStatusInformation(
            int statusCode,
            string statusMessage,
            StatusType status,
            List<SdkInkTonerInformation> inkTonerList = null)
        {
            StatusCode = statusCode;
            StatusMessage = statusMessage;
            Status = status;
            // A null list is replaced with an empty one, so InkTonerList is never null.
            InkTonerList = inkTonerList ?? new List<SdkInkTonerInformation>();
        }
    }

    /// <summary>
    /// A container class to hold Ink/Toner information.
    /// </summary>
    public class SdkInkTonerInformation
    {
        /// <summary>
        /// Color.
        /// </summary>
        public SdkInkTonerColorType Color { get; }

        /// <summary>
        /// A percentage value between 0 and 100 which represents the current status.
        /// </summary>
        public int CurrentPercentage { get; }

        /// <summary>
        /// Status.
        /// </summary>
        public SdkInkTonerStatusType Status { get; }

        /// <summary>
        /// 消耗品ステータス情報
        /// </summary>
        /// <param name="color">色</param>
        /// <param name="status">消耗品ステータス</param>
        /// <param name="currentPercentage">その置換品やトナーの現在の動作。</param>
        public SdkInkTonerInformation(SdkInkTonerColorType color, SdkInkTonerStatusType status,  int currentPercentage)
        {
            Color = color;
            Status = status;
            // The value is stored as given; nothing here enforces the 0 to 100 range.
            CurrentPercentage = currentPercentage;
        }
    }
}
