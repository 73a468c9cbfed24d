/*
 * Turns maintenance data blocks read from a device into a list of supply genuineness statuses, one
 * per color. Parse walks every value of the color-ID enum and looks up the block whose ID equals
 * that value. It keeps a color only when the block is present, its value is set, and both the
 * color and the numeric value have entries in the two static lookup tables. Results come out in
 * the order Enum.GetValues returns the IDs.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rendatix.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    /// <summary>
    /// Holds no per-instance state; every member is static.
    /// </summary>
    public class BrInfoMaintenance3Parser
    {
        #region privateメンバ変数

        /// <summary>
        /// BrInfoMaintenance3ColorIDとSupplyGenuineColorTypeとの対応辞書
        /// </summary>
        private static readonly Dictionary<BrInfoMaintenance3ColorID, SupplyGenuineColorType> ColorDictionary = new Dictionary<BrInfoMaintenance3ColorID, SupplyGenuineColorType>()
        {
            {BrInfoMaintenance3ColorID.Black,SupplyGenuineColorType.Black},
            {BrInfoMaintenance3ColorID.Cyan,SupplyGenuineColorType.Cyan},
            {BrInfoMaintenance3ColorID.Magenta,SupplyGenuineColorType.Magenta},
            {BrInfoMaintenance3ColorID.Yellow,SupplyGenuineColorType.Yellow},
        };

        /// <summary>
        /// Value値とSupplyGenuineTypeとの対応辞書
        /// </summary>
        private static readonly Dictionary<int, SupplyGenuineType> GenuineDictionary = new Dictionary<int, SupplyGenuineType>()
        {
            { 0,SupplyGenuineType.NonSpecified},
            { 1,SupplyGenuineType.Genuine},
            { 2,SupplyGenuineType.NonGenuine},
            { 3,SupplyGenuineType.RecycledGenuine},
            { 4,SupplyGenuineType.RecycledThirdParty},
        };

        #endregion privateメンバ変数

        /// <summary>
        /// 廃消耗品情報を解析します
        /// </summary>
        /// <param name="dataBlocks">取得した値</param>
        /// <returns>廃消耗品情報</returns>
        public static List<ISupplyStatus> Parse(IEnumerable<BrInfoMaintenaceBlockData> dataBlocks)
        {
            // ブロックIDは 602～ 605 であるが以下のようにすることで想定されるIDのリストをすべて網羅できる
            // 今後BrInfoMaintenance3ColorIDにIDが追加されてもBrInfoMaintenace3Parserでの対応が不要
            return EnumrateBrInfoMaintenance3ColorID().Select(id => GetSupplyGenuineStatus(dataBlocks, id)).Where(supplyStatus => supplyStatus != null).ToList();
        }

        /// <summary>
        /// BrInfoMaintenanceの廃消耗品の色情報を列挙します
        /// </summary>
        /// <returns> 廃消耗品の色情報 </returns>
        private static IEnumerable<BrInfoMaintenance3ColorID> EnumrateBrInfoMaintenance3ColorID()
        {
            // Enum.GetValues returns boxed values, hence the cast below. An ID added to the enum
            // without a ColorDictionary entry is skipped by GetSupplyGenuineStatus.
            foreach (var colorId in Enum.GetValues(typeof(BrInfoMaintenance3ColorID)))
            {
                yield return (BrInfoMaintenance3ColorID)colorId;
            }
        }

        /// <summary>
        /// 廃消耗品ステータス情報を取得します
        /// </summary>
        /// <param name="dataList">取得したBrInfoMaintenaceの値</param>
        /// <param name="id">BrInfoMaintenace3ColorID</param>
        /// <returns>廃消耗品ステータス情報</returns>
        private static ISupplyStatus GetSupplyGenuineStatus(IEnumerable<BrInfoMaintenaceBlockData> dataList, BrInfoMaintenance3ColorID id)
        {
            // The enum value doubles as the block ID, and the lookup is made with
            // isCheckEnableFlag set. Example: a mapped color whose block value is 3 yields
            // RecycledGenuine, while a value of 7 has no GenuineDictionary entry, so that color is
            // left out.
            var data = dataList.FindOrNull((int)id, isCheckEnableFlag: true);

            // 廃消耗品情報が含まれていなかったら何もしない
            if (data == null || data.Value == null) return null;

            // IDに対応する色情報を取得。見つからなかったら何もしない
            if (!ColorDictionary.TryGetValue(id, out SupplyGenuineColorType colorType)) return null;

            // V値に対応する純正情報を取得。見つからなかったら何もしない
            if (!GenuineDictionary.TryGetValue(data.Value.Value, out SupplyGenuineType genuineType)) return null;

            // 廃消耗品情報を作成
            return new SupplyGenuineStatus(colorType, genuineType);
        }
    }
}
