/*
 * Maps a supply's detailed type to the maintenance block IDs the parser looks up for it. The
 * black, cyan, magenta and yellow ink/toner types each get one ID for each role: current and old
 * remaining level, status, simple cartridge and sub tank levels, and ISO and coverage life page
 * counts and maximums. Any other type is left with UNKOWN in every role that the constructor sets.
 * The holder is built again for each supply lookup and is read-only after construction.
 */
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public class SupplyIdHodler
    {
        public SuppliesDetailedType DetailedType { get; }
        /// <summary>
        /// Read only by the old ink/toner layout, whose block holds the remaining and maximum
        /// bytes.
        /// </summary>
        public BrInfoMaitenaceID OldRemainningID { get; } = BrInfoMaitenaceID.UNKOWN;
        /// <summary>
        /// This property has no initializer, so every branch of the switch, including default, must
        /// assign it.
        /// </summary>
        public BrInfoMaitenaceID RemainningID { get; }
        public BrInfoMaitenaceID MaxRemainningID { get; } = BrInfoMaitenaceID.UNKOWN;
        public BrInfoMaitenaceID StatusID { get; } = BrInfoMaitenaceID.UNKOWN;
        /// <summary>
        /// The cartridge and sub tank IDs are read only for supplies using the simple cartridge
        /// method.
        /// </summary>
        public BrInfoMaitenaceID SimpleCartridgeRemainningID { get; } = BrInfoMaitenaceID.UNKOWN;
        public BrInfoMaitenaceID SimpleCartridgeSubTankRemainningID { get; } = BrInfoMaitenaceID.UNKOWN;
        /// <summary>
        /// Count and maximum IDs come in ISO and coverage pairs; the parser reads one pair per life
        /// page status.
        /// </summary>
        public BrInfoMaitenaceID LifePageCount_ISO { get; } = BrInfoMaitenaceID.UNKOWN;
        public BrInfoMaitenaceID LifePageCount_Coverage { get; } = BrInfoMaitenaceID.UNKOWN;
        public BrInfoMaitenaceID LifePageMaxCount_ISO { get; } = BrInfoMaitenaceID.UNKOWN;
        public BrInfoMaitenaceID LifePageMaxCount_Coverage { get; } = BrInfoMaitenaceID.UNKOWN;
        public SupplyIdHodler(SuppliesDetailedType detailedType)
        {
            this.DetailedType = detailedType;
            // Each color case assigns the same nine roles, using that color's members.
            switch (detailedType)
            {
                // The cyan, magenta and yellow cases below follow this black case role for role.
                case SuppliesDetailedType.BlackInkToner:
                    this.RemainningID = BrInfoMaitenaceID.LIFE_BLACK;
                    this.OldRemainningID = BrInfoMaitenaceID.INK_BLACK;
                    this.StatusID = BrInfoMaitenaceID.BLACK_STATUS;
                    this.SimpleCartridgeRemainningID = BrInfoMaitenaceID.Cartridge_Life_Black;
                    this.SimpleCartridgeSubTankRemainningID = BrInfoMaitenaceID.SubTank_Life_Black;
                    this.LifePageCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Count_Black;
                    this.LifePageCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Count_Black;
                    this.LifePageMaxCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Max_Count_Black;
                    this.LifePageMaxCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Max_Count_Black;
                    break;
                case SuppliesDetailedType.CyanInkToner:
                    this.RemainningID = BrInfoMaitenaceID.LIFE_CYAN;
                    this.OldRemainningID = BrInfoMaitenaceID.INK_CYAN;
                    this.StatusID = BrInfoMaitenaceID.CYAN_STATUS;
                    this.SimpleCartridgeRemainningID = BrInfoMaitenaceID.Cartridge_Life_Cyan;
                    this.SimpleCartridgeSubTankRemainningID = BrInfoMaitenaceID.SubTank_Life_Cyan;
                    this.LifePageCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Count_Cyan;
                    this.LifePageCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Count_Cyan;
                    this.LifePageMaxCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Max_Count_Cyan;
                    this.LifePageMaxCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Max_Count_Cyan;
                    break;
                case SuppliesDetailedType.MagentaInkToner:
                    this.RemainningID = BrInfoMaitenaceID.LIFE_MAGENTA;
                    this.OldRemainningID = BrInfoMaitenaceID.INK_MAGENTA;
                    this.StatusID = BrInfoMaitenaceID.MAGENTA_STATUS;
                    this.SimpleCartridgeRemainningID = BrInfoMaitenaceID.Cartridge_Life_Magenta;
                    this.SimpleCartridgeSubTankRemainningID = BrInfoMaitenaceID.SubTank_Life_Magenta;
                    this.LifePageCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Count_Magenta;
                    this.LifePageCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Count_Magenta;
                    this.LifePageMaxCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Max_Count_Magenta;
                    this.LifePageMaxCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Max_Count_Magenta;
                    break;
                case SuppliesDetailedType.YellowInkToner:
                    this.RemainningID = BrInfoMaitenaceID.LIFE_YELLOW;
                    this.OldRemainningID = BrInfoMaitenaceID.INK_YELLOW;
                    this.StatusID = BrInfoMaitenaceID.YELLOW_STATUS;
                    this.SimpleCartridgeRemainningID = BrInfoMaitenaceID.Cartridge_Life_Yellow;
                    this.SimpleCartridgeSubTankRemainningID = BrInfoMaitenaceID.SubTank_Life_Yellow;
                    this.LifePageCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Count_Yellow;
                    this.LifePageCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Count_Yellow;
                    this.LifePageMaxCount_ISO = BrInfoMaitenaceID.ISO_Life_Page_Max_Count_Yellow;
                    this.LifePageMaxCount_Coverage = BrInfoMaitenaceID.Coverage_Life_Page_Max_Count_Yellow;
                    break;
                // Here only three roles are assigned; the others keep UNKOWN from their
                // initializers, so every lookup searches for that one ID.
                default:
                    this.RemainningID = BrInfoMaitenaceID.UNKOWN;
                    this.OldRemainningID = BrInfoMaitenaceID.UNKOWN;
                    this.StatusID = BrInfoMaitenaceID.UNKOWN;
                    break;
            }
        }
    }
}
