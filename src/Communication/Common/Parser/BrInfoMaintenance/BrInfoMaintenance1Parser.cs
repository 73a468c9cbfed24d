/*
 * Turns decoded maintenance blocks into one supply status per entry of the caller's order list,
 * keeping that list's order and dropping entries whose blocks are missing. Ink and toner supplies
 * try a newer layout first: a percent remaining, a status code, ISO and coverage life page counts
 * and, for simple cartridges, separate cartridge and sub tank levels. If that layout is absent,
 * they fall back to an older block whose two bytes hold remaining and maximum. Every other supply
 * type reads a remaining and maximum value pair. SupplyIdHodler supplies the block IDs for each
 * supply, and FindOrNull returns the first matching block.
 */
using System.Collections.Generic;
using System.Linq;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public class BrInfoMaintenance1Parser
    {
        /// <summary>
        /// Decodes the byte stream into blocks first, then runs the block-based overload.
        /// </summary>
        public static List<ISupplyStatus> Parse(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, byte[] rawData)
        {
            var dataBlocks = BrInfoMaintenanceToBlockDataParser.Parse(rawData);
            return Parse(orderList, isEnableDisplyaLifePageCount, dataBlocks);
        }

        public static List<ISupplyStatus> Parse(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, IEnumerable<BrInfoMaintenaceBlockData> dataBlocks)
        {
            // A null order list yields an empty list rather than null, and supplies that produce
            // no status are filtered out.
            return orderList?
                .Select(
                    (SuppliesBaseInformation supplyBaseInfo) => GetSupplyStatus(dataBlocks, supplyBaseInfo, isEnableDisplyaLifePageCount))
                .Where((ISupplyStatus supplyStatus) => supplyStatus != null)
                .ToList() 
                ?? new List<ISupplyStatus>();
        }

        /**
         * Private Method
         */
        private static ISupplyStatus GetSupplyStatus(IEnumerable<BrInfoMaintenaceBlockData> dataList, SuppliesBaseInformation baseInfo, bool isEnableDisplyaLifePageCount)
        {
            // Any type other than Ink_Toner takes the document scanner path.
            if (baseInfo.Type == Device.DeviceInfo.Supply.SuppliesType.Ink_Toner)
            {
                return GetSupplyStatusInkToner(dataList, baseInfo, isEnableDisplyaLifePageCount);
            }

            return GetSupplyStatusDocumentScanner(dataList, baseInfo);
        }
        #region  Ink Toner
        /***
         * Ink Toner 
         ***/
        private static ISupplyStatus GetSupplyStatusInkToner(
            IEnumerable<BrInfoMaintenaceBlockData> dataList,
            SuppliesBaseInformation baseInfo,
            bool isEnableDisplyaLifePageCount)
        {
            // The older layout is consulted only when the newer one returns null, which happens
            // when no enabled remaining block exists for the supply.
            return GetSupplyStatusInkToner_V2(dataList, baseInfo, isEnableDisplyaLifePageCount) ?? GetSupplyStatusInkToner_V1(dataList, baseInfo);
        }

        private static ISupplyStatus GetSupplyStatusInkToner_V2(
            IEnumerable<BrInfoMaintenaceBlockData> dataList,
            SuppliesBaseInformation baseInfo,
            bool isEnableDisplyaLifePageCount)
        {
            var holder = new SupplyIdHodler(baseInfo.DetailedType);
            // The default enable check is on, so a disabled remaining block counts as missing.
            var remainning = dataList.FindOrNull((int)holder.RemainningID);
            if (remainning == null)
            {
                return null;
            }
            int remainningValue = remainning.Value.Value;
            // The newer layout reports a percentage. For example, a block value of 0x2A is stored
            // as 42 of 100.
            int remainningMaxValue = 100;
            var status = GetSupplyStatusType(dataList, holder);
            // The true argument reads the ISO counters and false reads the coverage counters,
            // giving two independent life page statuses.
            var lifePage = GetLifePageStatus(dataList, holder, baseInfo, true, isEnableDisplyaLifePageCount);
            var lifePage_coverage = GetLifePageStatus(dataList, holder, baseInfo, false, isEnableDisplyaLifePageCount);
            if (baseInfo.Method == SuppliesMethodType.SimpleCartridge)
            {
                // Reads the cartridge level and the sub tank level separately.
                var cart = GetInkTonnerRemainInformation(dataList, holder, true);
                var sub = GetInkTonnerRemainInformation(dataList, holder, false);
                return new SimpleCartridgeStatus(baseInfo, status, remainningMaxValue, remainningValue, cart, sub, lifePage, lifePage_coverage);
            }
            return new InkTonnerSupplyStatus(baseInfo, status, remainningMaxValue, remainningValue, lifePage, lifePage_coverage);
        }

        private static InkTonnerRemainInformation GetInkTonnerRemainInformation(
            IEnumerable<BrInfoMaintenaceBlockData> dataList,
            SupplyIdHodler holder,
            bool isCartridge)
        {
            var remainningID = isCartridge ? holder.SimpleCartridgeRemainningID : holder.SimpleCartridgeSubTankRemainningID;
            var data = dataList.FindOrNull((int)remainningID, isCheckEnableFlag: true);
            if(data == null)
            {
                // A missing or disabled block is reported as -1 of 100, not as null.
                return new InkTonnerRemainInformation(-1, 100);
            }
            return new InkTonnerRemainInformation(data.Value.Value, 100);
        }

        private static LifePageStatus GetLifePageStatus(IEnumerable<BrInfoMaintenaceBlockData> dataList,
            SupplyIdHodler holder,
            SuppliesBaseInformation baseInfo,
            bool isISO,
            bool isEnableDisplyaLifePageCount)
        {
            // With the flag off, the blocks are not read at all.
            if (!isEnableDisplyaLifePageCount)
            {
                return LifePageStatus.CreateNotSupported();
            }
            var CountIdx = isISO ? holder.LifePageCount_ISO : holder.LifePageCount_Coverage;
            var MaxCountIdx = isISO ? holder.LifePageMaxCount_ISO : holder.LifePageMaxCount_Coverage;
            // The enable check is off here because the enable flag of the count block carries
            // meaning of its own.
            var LifePageCount = dataList.FindOrNull((int)CountIdx, isCheckEnableFlag: false);
            var LifePageMaxCount = dataList.FindOrNull((int)MaxCountIdx, isCheckEnableFlag: false);
            if (LifePageCount == null || LifePageMaxCount == null)
            {
                return LifePageStatus.CreateNotSupported();
            }
            // A count block whose enable flag is not 1 is reported as still counting.
            var isCounting = !LifePageCount.IsEnable;
            return LifePageStatus.Create(LifePageMaxCount.Value.Value, LifePageCount.Value.Value, isCounting);
        }

        private static ISupplyStatus GetSupplyStatusInkToner_V1(IEnumerable<BrInfoMaintenaceBlockData> dataList, SuppliesBaseInformation baseInfo)
        {
            var holder = new SupplyIdHodler(baseInfo.DetailedType);
            var info = dataList.FindOrNull((int)holder.OldRemainningID);
            if (info == null)
            {
                return null;
            }
            // The old layout must hold exactly two bytes. For example, RawData [30, 100] gives 30
            // remaining of 100; any other length drops the supply.
            if(info.Value.RawData.Length != 2)
            {
                return null;
            }
            var remainning = info.Value.RawData[0];
            var remainninMax = info.Value.RawData[1];
            var status = GetSupplyStatusType(dataList, holder);
            // The old layout has no life page data, so both life page statuses are null.
            return new InkTonnerSupplyStatus(baseInfo, status, remainninMax, remainning, null, null);
        }
        #endregion
        #region Document Scanner
        private static ISupplyStatus GetSupplyStatusDocumentScanner(IEnumerable<BrInfoMaintenaceBlockData> dataList, SuppliesBaseInformation baseInfo)
        {
            var holder = new SupplyIdHodler(baseInfo.DetailedType);
            var remainning = dataList.FindOrNull((int)holder.RemainningID);
            var remainningMax = dataList.FindOrNull((int)holder.MaxRemainningID);
            if (remainning == null || remainningMax == null)
            {
                return null;
            }
            var _remainning = remainning.Value.Value;
            var _remainningMax = remainningMax.Value.Value;
            // The status comes only from the two values, not from a status block. For example, 500
            // of 500 gives Full and 499 of 500 gives Used.
            var status = _remainning >= _remainningMax ?  SuppliesStatusType.Full : SuppliesStatusType.Used;
            return new InkTonnerSupplyStatus(baseInfo, status, _remainningMax, _remainning, null, null);
        }
        #endregion  

        /// <summary>
        /// Reads the supply status code from its own block; a missing block, or a value that is not
        /// a defined SuppliesStatusType member, gives Unknown.
        /// </summary>
        private static SuppliesStatusType GetSupplyStatusType(IEnumerable<BrInfoMaintenaceBlockData> dataList, SupplyIdHodler holder)
        {
            var info = dataList.FindOrNull((int)holder.StatusID);
            if (info == null)
            {
                return SuppliesStatusType.Unknown;
            }
            if (!System.Enum.IsDefined(typeof(SuppliesStatusType), info.Value.Value))
            {
                return SuppliesStatusType.Unknown;
            }
            return (SuppliesStatusType)info.Value.Value;
        }
    }
}
