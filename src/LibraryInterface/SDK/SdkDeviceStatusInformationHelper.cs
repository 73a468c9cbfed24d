/*
 * Converts a device status reply into SDK status types. Each supply is kept only if it is an ink
 * or toner supply of a known colour, its status is folded into fewer SDK states, and its level is
 * turned into a percentage clamped to 0 to 100. The level is forced to 0 when the cartridge is
 * empty, missing or in error.
 */
using System.Linq;

using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    internal static class SdkDeviceStatusInformationHelper
    {
        /// <summary>
        /// Several device states fold into one: NearEmpty and Empty_Warning both give NearEmpty,
        /// and Empty and Toner_Ended both give Empty. Unlisted states become Unknown.
        /// </summary>
        public static SdkInkTonerStatusType ToSdkInkTonnerStatusType(this SuppliesStatusType self)
        {
            switch (self)
            {
                case SuppliesStatusType.Ready:
                    return SdkInkTonerStatusType.Ready;
                case SuppliesStatusType.NearEmpty:
                case SuppliesStatusType.Empty_Warning:
                    return SdkInkTonerStatusType.NearEmpty;
                case SuppliesStatusType.Empty:
                case SuppliesStatusType.Toner_Ended:
                    return SdkInkTonerStatusType.Empty;
                case SuppliesStatusType.NoCartridge:
                    return SdkInkTonerStatusType.NoCartridge;
                case SuppliesStatusType.CartridgeError:
                    return SdkInkTonerStatusType.CartridgeError;
                default:
                    return SdkInkTonerStatusType.Unknown;
            }
        }

        /// <summary>
        /// Supplies that are not ink or toner, or whose colour is not one of the four handled,
        /// convert to null and are removed.
        /// </summary>
        public static SdkDeviceStatusInformation ToSdkDeviceStatusInformation(this StatusInformation self)
        {
            return new SdkDeviceStatusInformation(
                self.StatusCode,
                self.StatusMessage,
                self.StatusType,
                self.Supplies.Select(s => s.ToSdkInkTonnerInformation()).Where(s => s != null).ToList()
                );
        }

        public static SdkInkTonerInformation ToSdkInkTonnerInformation(this ISupplyStatus self)
        {
            // The as cast gives null for other supply types, and the overload below returns null
            // for a null input.
            return (self as InkTonnerSupplyStatus).ToSdkInkTonnerInformation();
        }

        public static SdkInkTonerInformation ToSdkInkTonnerInformation(this InkTonnerSupplyStatus self)
        {
            // The null-conditional access makes a null supply produce a null colour, so it returns
            // null before anything else is read.
            var color   = self?.Color.ToSdkInkTonerColorType();
            if (color == null) return null;

            var status  = self.StatusType.ToSdkInkTonnerStatusType();
            // Empty, missing and errored cartridges report 0 regardless of the counts; NearEmpty,
            // Ready and Unknown use the computed percentage.
            var remain  = status == SdkInkTonerStatusType.CartridgeError
                            || status == SdkInkTonerStatusType.NoCartridge
                            || status == SdkInkTonerStatusType.Empty
                        ? 0
                        : CalucuratePercentage(self.CurrentNum, self.MaxNum);

            return new SdkInkTonerInformation(color.Value, status, remain);
        }

        public static SdkInkTonerColorType? ToSdkInkTonerColorType(this InkTonerColorType self)
        {
            switch (self)
            {
                case InkTonerColorType.Yellow:   return SdkInkTonerColorType.Yellow;
                case InkTonerColorType.Magenta:  return SdkInkTonerColorType.Magenta;
                case InkTonerColorType.Cyan:     return SdkInkTonerColorType.Cyan;
                case InkTonerColorType.Black:    return SdkInkTonerColorType.Black;
                default: return null;
            }
        }

        /// <summary>
        /// Integer division truncates and the result is clamped: 37 of 50 gives 3700 / 50 = 74, 1
        /// of 3 gives 33, and 120 of 100 gives 100; a negative count gives 0.
        /// </summary>
        private static int CalucuratePercentage(int currentNum, int maxNum)
        {
            if (maxNum == 0) return 0;    // ゼロ除算回避

            var result = currentNum * 100 / maxNum;

            return result > 100 ? 100 : result <  0 ? 0 : result;
        }
    }
}
