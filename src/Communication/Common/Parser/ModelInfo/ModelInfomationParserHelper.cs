/*
 * Extension methods turn model-info response fields into a device type, a supply type and an
 * ordered supply list, and ModelInfoPJLData carries those results with the raw response. Matching
 * ignores case, and null input gives the unknown value or an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using BrInfoMaitenace2ID = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaitenace2ID;
using BrInfoMaintenanceToBlockDataParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance.BrInfoMaintenanceToBlockDataParser;
using CommandResponceParseException = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.CommandResponceParseException;
using DeviceType = Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData.DeviceType;
using ISupplyStatus = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.ISupplyStatus;
using KeyAndValueParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.KeyAndValueParser;
using PaperSupplyStatus = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.PaperSupplyStatus;
using PaperTrayType = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.PaperTrayType;
using SuppliesDetailedType = Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply.SuppliesDetailedType;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.ModelInfo
{
    public static class ModelInfomationParserHelper
    {
        internal static DeviceType ToDeviceType(this string value)
        {
            // Only INK, LASER and COBRA are recognised; anything else, including null, gives
            // unknown.
            switch (value?.ToUpper())
            {
                case "INK": return DeviceType.ink;
                case "LASER": return DeviceType.laser;
                case "COBRA": return DeviceType.cobla;
                default: return DeviceType.unknown;
            }
        }
        internal static SuppliesDetailedType ToSupplyDetailedType(this string value)
        {
            // Two-letter codes in any case map to the four colour types, so "bk" gives
            // BlackInkToner; other codes give Unknown.
            switch (value?.ToUpper())
            {
                case "BK": return SuppliesDetailedType.BlackInkToner;
                case "YL": return SuppliesDetailedType.YellowInkToner;
                case "CY": return SuppliesDetailedType.CyanInkToner;
                case "MG": return SuppliesDetailedType.MagentaInkToner;
                default: return SuppliesDetailedType.Unknown;
            }
        }
        /// <summary>
        /// Splits on single spaces and keeps one entry per token, so "BK CY MG YL" gives Black,
        /// Cyan, Magenta, Yellow. Unknown tokens keep their place as Unknown, and a double space
        /// adds an Unknown for the empty token.
        /// </summary>
        internal static List<SuppliesDetailedType> ToOrderOfSupplies(this string value)
            => (value?.Split(' ').Select(c => c.ToSupplyDetailedType()).ToList())
            ?? new List<SuppliesDetailedType>();
    }
    
    /// <summary>
    /// Get-only properties are set once in the constructor, and the supply list is stored as the
    /// given reference.
    /// </summary>
    public class ModelInfoPJLData
    {
        public string ResponcePJL { get; }
        public DeviceType DeviceType { get; }
        public bool IsDisplaySupplies { get; }
        public List<SuppliesDetailedType> OrderOfSupply { get; }

        public ModelInfoPJLData(string responcePJL, DeviceType deviceType, bool isDisplaySupplies, List<SuppliesDetailedType> orderOfSupply)
        {
            ResponcePJL = responcePJL;
            DeviceType = deviceType;
            IsDisplaySupplies = isDisplaySupplies;
            OrderOfSupply = orderOfSupply;
        }
    }
}
