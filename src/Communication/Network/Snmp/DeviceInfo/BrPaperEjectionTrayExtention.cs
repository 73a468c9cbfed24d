/*
 * Maps each listed BrPaperEjectionTray value to the text name for that output tray, for example
 * Mailbox2 to "mailbox-2". It is an internal extension method, so it can be called only within its
 * own assembly.
 */
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo
{
    static class BrPaperEjectionTrayExtention
    {
        public static string MibName(this BrPaperEjectionTray tray)
        {
            // Stays null for any value not listed in the switch, and that null is returned.
            string ret=null;
            switch (tray)
            {
                case BrPaperEjectionTray.Auto:
                    ret = "auto";
                    break;
                case BrPaperEjectionTray.Tray1:
                    ret = "tray-1";
                    break;
                case BrPaperEjectionTray.Mailbox1:
                    ret = "mailbox-1";
                    break;
                case BrPaperEjectionTray.Mailbox2:
                    ret = "mailbox-2";
                    break;
                case BrPaperEjectionTray.Mailbox3:
                    ret = "mailbox-3";
                    break;
                case BrPaperEjectionTray.Mailbox4:
                    ret = "mailbox-4";
                    break;
                case BrPaperEjectionTray.Mailbox5:
                    ret = "mailbox-5";
                    break;
                // The spelling differs between groups: the first names are lower case and
                // hyphenated, while these are upper case with a space. The exact strings have to
                // be kept as they are.
                case BrPaperEjectionTray.Mx_Stacker:
                    ret = "MX Stacker";
                    break;
                case BrPaperEjectionTray.Mx_Sorter:
                    ret = "MX Sorter";
                    break;
                case BrPaperEjectionTray.SFL:
                    ret = "SFL";
                    break;
            }
            return ret;

        }
    }
}
