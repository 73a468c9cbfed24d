/*
 * Builds a DeviceInformation for a networked device by reading SNMP values one at a time, each
 * through a new SingleMibCommand. The engine-type and scan-support values are read first and
 * mapped to a DeviceType, and a scanner gets a fixed scanner result with no further reads. For
 * other devices, the function-capability list decides whether the life-page-count and
 * supply-method values are read at all. The supply method and the cartridge numbers then feed a
 * walk over marker colorant entries 1 to 32, which yields one ink/toner record per colorant. Every
 * step is awaited in turn, so no two reads overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceFunctionCapabilityMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.LifePageCountMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.SupplyCartridgeNumberMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.SupplyMethodMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.SupplyMethod;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.ETC.Logger;


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB
{
    public class DeviceInformationMibCommand
    {
        /// <summary>
        /// Reads the device type and then builds the information from it. Only Type is passed on;
        /// the scan-support flag in DeviceTypeData is used here only through that mapping.
        /// </summary>
        public async Task<DeviceInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var typeData = await new DeviceTypeMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            return await CreateDeviceInformationAsync(typeData.Type, factory, ipAddress, token).ConfigureAwait(false);
        }

        /// <summary>
        /// A caller that already holds a DeviceType can call this directly and skip the two type
        /// reads done by QueryAsync.
        /// </summary>
        public async Task<DeviceInformation> CreateDeviceInformationAsync(DeviceType deviceType, IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            if (deviceType == DeviceType.ScannerDevice)
            {
                // スキャナー機器はlifePageやSupplyなどの情報がないため、スキャナー用の情報を返す
                return DeviceInformation.CreateScannerDeviceInformation();
            }

            // The supply method must be read before SupplyOrderMibCommand runs, because every
            // supply record it builds carries that method.
            var isEnableDisplyaLifePageCount = await QueryIsEnableDisplayLifePageCount(factory, ipAddress, token).ConfigureAwait(false);
            var suppliesMethod = await QuerySuppiesMethodTypeAsync(factory, ipAddress, token).ConfigureAwait(false);
            var suppliesBaseInformations = await new SupplyOrderMibCommand().QueryAsync(factory, ipAddress, suppliesMethod, token).ConfigureAwait(false);

            return DeviceInformation.CreatePrinterDeviceInformation(deviceType, suppliesBaseInformations, isEnableDisplyaLifePageCount, suppliesMethod);
        }

        /// <summary>
        /// Reads the capability list first and returns false without touching the life-page-count
        /// OID when LifePageCountFunction is absent. The list is read again by
        /// QuerySuppiesMethodTypeAsync, so each call costs its own round trip.
        /// </summary>
        private async Task<bool> QueryIsEnableDisplayLifePageCount(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var queryCabability = await new DeviceFucntionCapabilityMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            if (queryCabability.Any(f => f == DeviceFunctionCapability.LifePageCountFunction) == false)
            {
                // OIDが存在していない機器はFalseを返却するように変更
                return false;
            }
            return await new LifePageCountMibCommand().QueryIsEnableDisplyaLifePageCountAsync(factory, ipAddress, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns Unknown when the capability list lacks SupplyMethodType; otherwise the value
        /// comes from SupplyMethodMibCommand and its parser.
        /// </summary>
        private async Task<SuppliesMethodType> QuerySuppiesMethodTypeAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var queryCabability = await new DeviceFucntionCapabilityMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            if (queryCabability.Any(f => f == DeviceFunctionCapability.SupplyMethodType) == false)
            {
                // OIDが存在していない機器はUnknownを返却するように変更
                return SuppliesMethodType.Unknown;
            }
            return await new SupplyMethodMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Carries the mapped DeviceType together with the raw scan-support flag it was derived from.
    /// </summary>
    public class DeviceTypeData
    {
        public DeviceType Type { get; }
        public bool IsScanSupported { get; }
        public DeviceTypeData(DeviceType type, bool isScanSupported)
        {
            Type = type;
            IsScanSupported = isScanSupported;
        }
    }

    public class DeviceTypeMibCommand
    {
        /// <summary>
        /// Reads the engine type and then the scan-support value. The comparison with true turns
        /// both a missing value and false into false, so only an explicit true marks scan support.
        /// </summary>
        public async Task<DeviceTypeData> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var engineTypeOid = new OID_PrintEngineType();
            var printType = await new SingleMibCommand().SendAsync(factory, ipAddress, engineTypeOid, token).ConfigureAwait(false);

            var scanSupportOid = new OID_ScanSupport();
            var result = await new SingleMibCommand().SendAsync(factory, ipAddress, scanSupportOid, token).ConfigureAwait(false);
            var isScanSupeorted = result == true;

            return new DeviceTypeData(BrPrinterModelType2DeviceType.Change(printType, isScanSupeorted), isScanSupeorted);
        }
    }

    public static class BrPrinterModelType2DeviceType
    {
        /// <summary>
        /// A missing value, or a number that is not a BrPrinterModelType member, gives
        /// UnknownDevice before any cast happens; a defined number goes on to the switch overload.
        /// </summary>
        public static DeviceType Change(int? rawNum, bool isScanSupported)
        {
            if (rawNum.HasValue == false || Enum.IsDefined(typeof(BrPrinterModelType), rawNum.Value) == false)
            {
                return DeviceType.UnknownDevice;
            }
            return Change((BrPrinterModelType)rawNum.Value, isScanSupported);
        }

        /// <summary>
        /// isScanSupported only matters for OTHER_MODEL. With the flag true the result is
        /// ScannerDevice, which makes CreateDeviceInformationAsync skip all supply reads; with it
        /// false the result is OtherDevice.
        /// </summary>
        public static DeviceType Change(this BrPrinterModelType self, bool isScanSupported)
        {
            switch (self)
            {
                case BrPrinterModelType.PRINT_LED:
                    return DeviceType.PrintLedDevice;
                case BrPrinterModelType.PRINT_LASER:
                    return DeviceType.PrintLedDevice;
                case BrPrinterModelType.PRINT_INKJET:
                    return DeviceType.PrintInkjetDevice;
                case BrPrinterModelType.OTHER_MODEL:
                    {
                        return isScanSupported ? DeviceType.ScannerDevice : DeviceType.OtherDevice;
                    }
                default:
                    return DeviceType.UnknownDevice;
            }
        }
    }
}

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.SupplyCartridgeNumberMIB
{
    /// <summary>
    /// Pairs a colorant type with its cartridge number string. SupplyOrderMibCommand looks entries
    /// up by DetailedType.
    /// </summary>
    public class SupplyCartridgeNumberInformation
    {
        public SuppliesDetailedType DetailedType { get; }
        public string SupplyCartridgeNumber { get; }

        public SupplyCartridgeNumberInformation(SuppliesDetailedType detailedType, string supplyCartridgeNumber)
        {
            DetailedType = detailedType;
            SupplyCartridgeNumber = supplyCartridgeNumber;
        }
    }
}

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB
{
    public class String2SupplyDetailedType
    {
        const string Black = "black";
        const string Cyan = "cyan";
        const string Magenta = "magenta";
        const string Yellow = "yellow";
        /// <summary>
        /// Matching ignores case through ToLower, so "Cyan" and "CYAN" both give CyanInkToner,
        /// while any other text gives Unknown. A null argument would throw, so
        /// SupplyOrderMibCommand checks for null before calling.
        /// </summary>
        public static SuppliesDetailedType Change(string rawData)
        {
            switch(rawData.ToLower())
            {
                case Black:
                    return SuppliesDetailedType.BlackInkToner;
                case Cyan:
                    return SuppliesDetailedType.CyanInkToner;
                case Magenta:
                    return SuppliesDetailedType.MagentaInkToner;
                case Yellow:
                    return SuppliesDetailedType.YellowInkToner;
                default:
                    return SuppliesDetailedType.Unknown;
            }
        }
    }
}

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB
{
    public class SupplyOrderMibCommand
    {
        /// <summary>
        /// Reads the cartridge-number list once up front, then one colorant name per index, and
        /// returns the records in index order.
        /// </summary>
        public async Task<List<SuppliesBaseInformation>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, SuppliesMethodType inkTonerMethodType, CancellationToken? token = null)
        {
            var supplyCartridgeNumberInformations = await new SupplyCartridgeNumberMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            var results = new List<SuppliesBaseInformation>();

            // At most 32 entries are read. The loop stops at the first index whose read gives
            // null, so an entry after a gap is never reached.
            foreach (var index in Enumerable.Range(1, 32))
            {
                var oid = new OID_PrtMarkerColorant(index);
                var supplyValueString = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
                if (supplyValueString == null)
                {
                    break;
                }
                QueryDebug.WriteLine(supplyValueString);
                var supplyDetailedType = String2SupplyDetailedType.Change(supplyValueString);
                // Takes the first cartridge entry with the same detailed type, or null if none
                // matches. For example, two colorants that both map to Unknown get the same
                // cartridge number.
                var supplyCartridgeNumber = supplyCartridgeNumberInformations.FirstOrDefault(s => s.DetailedType == supplyDetailedType)?.SupplyCartridgeNumber;
                // Every record is typed Ink_Toner and shares the single method type read for the
                // whole device.
                var supplyInformation = new SuppliesBaseInformation(SuppliesType.Ink_Toner, supplyDetailedType, inkTonerMethodType, supplyCartridgeNumber);
                results.Add(supplyInformation);
            }
            return results;
        }
    }
}


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.SupplyMethodMIB
{
    public class SupplyMethodMibCommand
    {
        /// <summary>
        /// One OID read, turned into a SuppliesMethodType by SuppliesMethodTypeParser.
        /// </summary>
        public async Task<SuppliesMethodType> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_BrInfoSupplyType();
            var receivedValue = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);

            var suppliesTypeparser = new SuppliesMethodTypeParser();
            return suppliesTypeparser.Parse(receivedValue);
        }
    }
}


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceFunctionCapabilityMIB
{
    public class DeviceFucntionCapabilityMibCommand
    {
        /// <summary>
        /// One OID read, parsed into the capability list; callers only test whether a given
        /// capability is in it.
        /// </summary>
        public async Task<DeviceFunctionCapability[]> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_BrFuncCapability();
            var receivedValue = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);

            var deviceFunctionCapabilityParser = new DeviceFunctionCapabilitiesParser();
            var results = deviceFunctionCapabilityParser.Parse(receivedValue);
            return results.ToArray();
        }
    }
}
