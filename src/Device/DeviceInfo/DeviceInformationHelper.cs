/*
 * Extension methods that build DeviceInformation from parsed ModelInfoPJLData. A scanner returns
 * early. Any other device has each SuppliesDetailedType in OrderOfSupply turned into a
 * SuppliesBaseInformation, with the device's order kept, and the results are collected into a
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.ModelInfo;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo
{
    public static class DeviceInformationHelper
    {
        /// <summary>
        /// Classifies a single entry. Unknown always gets the Unknown method, ignoring
        /// suppliesMethod. The four ink/toner colours take suppliesMethod. Any other value is
        /// treated as Paper, with the method left at its Unknown default.
        /// </summary>
        public static SuppliesBaseInformation ToSupplyBaseInformation(this SuppliesDetailedType self, SuppliesMethodType suppliesMethod)
        {
            switch (self)
            {
                case SuppliesDetailedType.Unknown:
                    return new SuppliesBaseInformation(SuppliesType.Unknown, self, SuppliesMethodType.Unknown);

                case SuppliesDetailedType.BlackInkToner:
                case SuppliesDetailedType.CyanInkToner:
                case SuppliesDetailedType.MagentaInkToner:
                case SuppliesDetailedType.YellowInkToner:
                    // 当面インク・トナー有
                    return new SuppliesBaseInformation(SuppliesType.Ink_Toner, self, suppliesMethod);

                default:
                    // 当面インク・トナー無
                    return new SuppliesBaseInformation(SuppliesType.Paper, self);
            }
        }

        public static IEnumerable<SuppliesBaseInformation> ToSupplyBaseInformation(this IEnumerable<SuppliesDetailedType> self, SuppliesMethodType suppliesMethod)
        {
            // Lazy: nothing is converted until the sequence is enumerated.
            return self.Select(s => s.ToSupplyBaseInformation(suppliesMethod));
        }

        public static DeviceInformation ToDeviceInformation(this ModelInfoPJLData self, bool isEnableDisplayLifePageCount, SuppliesMethodType suppliesMethod)
        {
            // On the scanner path isEnableDisplayLifePageCount and suppliesMethod are ignored.
            if (self.DeviceType == DeviceType.SCANNER)
                return DeviceInformation.CreateScannerDeviceInformation();

            // ToList runs the lazy mapping once, so the device holds a fixed list.
            return DeviceInformation.CreatePrinterDeviceInformation(self.DeviceType, self.OrderOfSupply.ToSupplyBaseInformation(suppliesMethod).ToList(), isEnableDisplayLifePageCount, suppliesMethod);
        }
    }
}
