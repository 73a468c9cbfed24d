/*
 * Numeric IDs for maintenance information entries. They cover per-color status, life and ink
 * values, roller and pad counters, page-count groups, paper trays, and a third per-color set.
 * Every color group runs Black, Cyan, Magenta, Yellow in consecutive values, so a color's ID is
 * its group's Black value plus 0 to 3. For example, LIFE_BLACK is 0x81 and LIFE_YELLOW is 0x81 + 3
 * = 0x84.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public enum BrInfoMaitenaceID : int
    {
        BLACK_STATUS = 0x0031,
        CYAN_STATUS = 0x0032,
        MAGENTA_STATUS = 0x0033,
        YELLOW_STATUS = 0x0034,
        LIFE_BLACK = 0x0081,
        LIFE_CYAN = 0x0082,
        LIFE_MAGENTA = 0x0083,
        LIFE_YELLOW = 0x0084,
        INK_BLACK = 0x00a1,
        INK_CYAN = 0x00a2,
        INK_MAGENTA = 0x00a3,
        INK_YELLOW = 0x00a4,
        PICKUP_ROLLER_CNT = 0x00c1,
        PICKUP_ROLLER_MAX = 0x00c2,
        SEPARATION_PAD_CNT = 0x00c3,
        SEPARATION_PAD_MAX = 0x00c4,

        /// <summary>
        /// Cartridge and sub-tank life IDs continue after the ink IDs at 0xA5 to 0xAC. The
        /// page-count groups start at 0xB0 in blocks of four: ISO count, coverage count, ISO max,
        /// then coverage max.
        /// </summary>
        Cartridge_Life_Black = 0x00A5,
        Cartridge_Life_Cyan = 0x00A6,
        Cartridge_Life_Magenta = 0x00A7,
        Cartridge_Life_Yellow = 0x00A8,
        SubTank_Life_Black = 0x00A9,
        SubTank_Life_Cyan = 0x00AA,
        SubTank_Life_Magenta = 0x00AB,
        SubTank_Life_Yellow = 0x00AC,
        ISO_Life_Page_Count_Black = 0x00B0,
        ISO_Life_Page_Count_Cyan = 0x00B1,
        ISO_Life_Page_Count_Magenta = 0x00B2,
        ISO_Life_Page_Count_Yellow = 0x00B3,
        Coverage_Life_Page_Count_Black = 0x00B4,
        Coverage_Life_Page_Count_Cyan = 0x00B5,
        Coverage_Life_Page_Count_Magenta = 0x00B6,
        Coverage_Life_Page_Count_Yellow = 0x00B7,
        ISO_Life_Page_Max_Count_Black = 0x00B8,
        ISO_Life_Page_Max_Count_Cyan = 0x00B9,
        ISO_Life_Page_Max_Count_Magenta = 0x00BA,
        ISO_Life_Page_Max_Count_Yellow = 0x00BB,
        Coverage_Life_Page_Max_Count_Black = 0x00BC,
        Coverage_Life_Page_Max_Count_Cyan = 0x00BD,
        Coverage_Life_Page_Max_Count_Magenta = 0x00BE,
        Coverage_Life_Page_Max_Count_Yellow = 0x00BF,
        /// <summary>
        /// -1 lies outside every real ID, so it cannot collide with a device value.
        /// </summary>
        UNKOWN = -1,
    }

    /// <summary>
    /// Tray IDs equal the tray number, 1 to 6.
    /// </summary>
    public enum BrInfoMaitenace2ID : int
    {
        Tray1_Paper = 0x0001,
        Tray2_Paper = 0x0002,
        Tray3_Paper = 0x0003,
        Tray4_Paper = 0x0004,
        Tray5_Paper = 0x0005,
        Tray6_Paper = 0x0006,
        UNKOWN = -1,
    }

    /// <summary>
    /// Has no unknown member. 0xD4 to 0xD7 follow the same Black, Cyan, Magenta, Yellow order.
    /// </summary>
    public enum BrInfoMaintenance3ColorID : int
    {   
        Black = 0xD4,
        Cyan = 0xD5,
        Magenta = 0xD6,
        Yellow = 0xD7,
    }
}
