/*
 * Fixed numeric codes from SNMP device info for the printer model type, paper feeding trays and
 * paper ejection trays.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo
{
    public enum BrPrinterModelType
    {
        OTHER_MODEL = 2,
        PRINT_LED = 3,
        PRINT_LASER = 4,
        PRINT_INKJET = 12,
        PRINT_ES = 17,
        UNDEFINED = -1,
    }

    /// <summary>
    /// Numbered feeding trays sit one above their number: Tray1 is 2 and Tray5 is 6, after AutoTray
    /// 0 and MPTray 1.
    /// </summary>
    public enum BrPaperFeedingTray
    {
        AutoTray = 0,
        MPTray = 1,
        Tray1 = 2,
        Tray2 = 3,
        Tray3 = 4,
        Tray4 = 5,
        Tray5 = 6,
    }

    public enum BrPaperEjectionTray
    {
        Auto=0,
        Tray1=1,
        Mailbox1=2,
        Mailbox2=3,
        Mailbox3=4,
        Mailbox4=5,
        Mailbox5=6,
        Mx_Stacker=7,
        Mx_Sorter=8,
        SFL=9,
    }
}
