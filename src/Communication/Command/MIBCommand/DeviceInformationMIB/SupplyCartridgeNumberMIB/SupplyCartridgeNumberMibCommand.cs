/*
 * Reads up to four cartridge rows in order; for each row it asks for the number first and the
 * colour second. The walk stops at the first row whose number is missing. Rows whose colour code
 * is not one of the four known codes are dropped, and kept numbers lose their trailing NUL
 * characters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB.SupplyCartridgeNumberMIB
{
    /// <summary>
    /// Reads the cartridge number of each cartridge row together with its colour; the walk ends at
    /// the first row with no number, and a row of an unknown colour is left out.
    /// </summary>
    public class SupplyCartridgeNumberMibCommand
    {
        public async Task<List<SupplyCartridgeNumberInformation>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var results = new List<SupplyCartridgeNumberInformation>();
            // Indices 1 to 4, so at most four rows are read and at most eight SNMP requests are
            // sent.
            foreach (var index in Enumerable.Range(1, 4))
            {
                var number = await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_SupplyCartridgeNumber(index), token).ConfigureAwait(false);
                // A missing number ends the walk, so a row after a gap is never read, even if the
                // device has it.
                if (number == null)
                {
                    break;
                }
                // The colour is only asked for once the row has a number.
                var color = await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_SupplyCartridgeColor(index), token).ConfigureAwait(false);
                var detailedType = ToSuppliesDetailedType(color);
                if (detailedType != SuppliesDetailedType.Unknown)
                {
                    // TrimEnd('\0') strips trailing NUL padding from the number, leaving inner
                    // characters as they are.
                    results.Add(new SupplyCartridgeNumberInformation(detailedType, number.TrimEnd('\0')));
                }
            }
            return results;
        }

        /// <summary>
        /// The device's colour codes: 1 black, 2 yellow, 3 magenta, 4 cyan.
        /// </summary>
        private static SuppliesDetailedType ToSuppliesDetailedType(int? color)
        {
            switch (color)
            {
                case 1: return SuppliesDetailedType.BlackInkToner;
                case 2: return SuppliesDetailedType.YellowInkToner;
                case 3: return SuppliesDetailedType.MagentaInkToner;
                case 4: return SuppliesDetailedType.CyanInkToner;
                // No reply (null), or any code other than 1 to 4, maps to Unknown, so the caller
                // leaves that row out.
                default: return SuppliesDetailedType.Unknown;
            }
        }
    }
}
