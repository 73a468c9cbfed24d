/*
 * Maps each listed BrPaperFeedingTray value to its upper-case text name, such as MPTray to "MP
 * TRAY". It is an internal extension method.
 */
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo
{
    static class BrPaperFeedingTrayExtention
    {
        public static string MibName(this BrPaperFeedingTray tray)
        {
            switch (tray)
            {
                case BrPaperFeedingTray.AutoTray:
                    return "AUTO";
                case BrPaperFeedingTray.MPTray:
                    return "MP TRAY";
                case BrPaperFeedingTray.Tray1:
                    return "TRAY1";
                case BrPaperFeedingTray.Tray2:
                    return "TRAY2";
                case BrPaperFeedingTray.Tray3:
                    return "TRAY3";
                case BrPaperFeedingTray.Tray4:
                    return "TRAY4";
                case BrPaperFeedingTray.Tray5:
                    return "TRAY5";
                // Any value not listed, including an integer cast to the enum, gives null.
                default:
                    return null;
            }

        }
    }
}
