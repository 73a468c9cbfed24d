/*
 * Turns a maintenance-information byte response into a list of paper supply statuses. The byte
 * overload hands splitting to BrInfoMaintenanceToBlockDataParser and passes the resulting blocks
 * to the block overload. That overload walks every BrInfoMaitenace2ID member, looks up the block
 * whose id equals the member's integer value, and builds one PaperSupplyStatus for each match.
 * Members with no matching block are dropped, so the list can be empty. The list's order follows
 * Enum.GetValues, which sorts members by underlying value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrInfoMaitenace2ID = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaitenace2ID;
using BrInfoMaintenaceBlockData = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaintenaceBlockData;
using BrInfoMaintenaceBlockDataExtensions = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaintenaceBlockDataExtensions;
using BrInfoMaintenanceToBlockDataParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaintenanceToBlockDataParser;
using ISupplyStatus = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.ISupplyStatus;
using PaperSupplyStatus = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.PaperSupplyStatus;
using PaperTrayType = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.PaperTrayType;
namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public class BrInfoMaintenance2Parser
    {
        public static List<ISupplyStatus> Parse(byte[] rawData)
        {
            return Parse(BrInfoMaintenanceToBlockDataParser.Parse(rawData));
        }

        public static List<ISupplyStatus> Parse(IEnumerable<BrInfoMaintenaceBlockData> dataBlocks)
        {
            // A null status marks an id with no block, so filtering keeps only ids that had one.
            return EnumrateBrInfoMaitenace2ID()
                .Select(id => GetSupplyStatusPaperRemainning(dataBlocks, id))
                .Where(supplyStatus => supplyStatus != null)
                .ToList();
        }

        private static IEnumerable<BrInfoMaitenace2ID> EnumrateBrInfoMaitenace2ID()
        {
            foreach (var id in Enum.GetValues(typeof(BrInfoMaitenace2ID)))
                yield return (BrInfoMaitenace2ID)id;
        }

        private static ISupplyStatus GetSupplyStatusPaperRemainning(IEnumerable<BrInfoMaintenaceBlockData> dataList,
            BrInfoMaitenace2ID id)
        {
            var data = BrInfoMaintenaceBlockDataExtensions.FindOrNull(dataList, (int)id, true);
            if (data == null)
                return null;

            // The found block's value becomes the status's raw data unchanged, while the
            // percentage is set to 100 for every id regardless of that value.
            int rawData = data.Value.Value;

            int percentage = 100;
            return new PaperSupplyStatus(BrInfoMaitenace2ID_2_PaperTrayType(id), percentage, rawData);
        }

        /// <summary>
        /// Maps the six tray ids to their tray types and any other member to Unknown, so a non-tray
        /// id found in the data still yields a status with an Unknown tray.
        /// </summary>
        private static PaperTrayType BrInfoMaitenace2ID_2_PaperTrayType(BrInfoMaitenace2ID id)
        {
            if (id == BrInfoMaitenace2ID.Tray1_Paper)
                return PaperTrayType.PaperTray1;
            if (id == BrInfoMaitenace2ID.Tray2_Paper)
                return PaperTrayType.PaperTray2;
            if (id == BrInfoMaitenace2ID.Tray3_Paper)
                return PaperTrayType.PaperTray3;
            if (id == BrInfoMaitenace2ID.Tray4_Paper)
                return PaperTrayType.PaperTray4;
            if (id == BrInfoMaitenace2ID.Tray5_Paper)
                return PaperTrayType.PaperTray5;
            if (id == BrInfoMaitenace2ID.Tray6_Paper)
                return PaperTrayType.PaperTray6;
            return PaperTrayType.Unknown;
        }
    }
}
