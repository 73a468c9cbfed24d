/*
 * Chooses the concrete maintenance-information command for a device and rebuilds it later.
 * CreateAsync probes the device once over the network and returns either the basic command or the
 * extended one. CreateSerializableObject and Create turn a chosen command into a plain data object
 * and back, keyed by the command's short class name, so the choice can be stored and restored
 * without probing again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB {
    public class BrInfoMaintenaceMibCommandCreater {
        public static async Task<IBrInfoMaintenancePrinterMibCommand> CreateAsync(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, SuppliesMethodType suppliesMethod, IBrNetworkClientFactory factory, IBrIPAddress ipAddress, System.Nullable<System.Threading.CancellationToken> token = null) {
            // The probe reads the second maintenance OID. The orderList and flags passed here only
            // fill the probe object; the probe itself does not use them.
            var isSupported = await new BrInfoMaitenance2MibCommand(orderList, isEnableDisplyaLifePageCount, suppliesMethod).IsSupportedAsync(factory, ipAddress, token).ConfigureAwait(false);
            if (isSupported == false) {
                return new BrInfoMaintenancePrinterMibCommand(orderList, isEnableDisplyaLifePageCount, suppliesMethod);
            }
            else {
                return new BrInfoMaintenancePrinterMibCommandEx(orderList, isEnableDisplyaLifePageCount, suppliesMethod);
            }
        }

        public static BrInfoMaintenaceMibSerializableObject CreateSerializableObject(IBrInfoMaintenancePrinterMibCommand command) {
            return new BrInfoMaintenaceMibSerializableObject() {
                ClassName = command.GetType().Name,
                OrderList = command.OrderList,
                IsEnableDisplyaLifePageCount = command.IsEnableDisplyaLifePageCount,
                SuppliesMethod = command.SuppiesMethod
            };
        }

        public static IBrInfoMaintenancePrinterMibCommand Create(BrInfoMaintenaceMibSerializableObject obj) {
            // Matching uses Type.Name, which has no namespace. A ClassName stored from any other
            // type, such as the probe command, matches neither branch.
            if (obj.ClassName == typeof(BrInfoMaintenancePrinterMibCommand).Name) {
                return new BrInfoMaintenancePrinterMibCommand(obj.OrderList, obj.IsEnableDisplyaLifePageCount, obj.SuppliesMethod);
            }
            else if (obj.ClassName == typeof(BrInfoMaintenancePrinterMibCommandEx).Name) {
                return new BrInfoMaintenancePrinterMibCommandEx(obj.OrderList, obj.IsEnableDisplyaLifePageCount, obj.SuppliesMethod);
            }

            // An unrecognised name gives null rather than an exception, so callers must check the
            // result.
            return null;
        }
    }
}
