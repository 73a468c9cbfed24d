/*
 * Asks first whether the secure function lock is on. When it is off, the method returns the off
 * object and sends no further requests. When it is on, it asks one value per function in a fixed
 * order: print, scan, copy, fax send, fax receive. Every function whose value is 1 goes into the
 * locked list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB
{
    /// <summary>
    /// Reads whether the secure function lock is on and, when it is, which functions it locks;
    /// the value 1 means on (or locked), anything else or no reply means off.
    /// </summary>
    public class SecureFucntionLockMibCommand : ISecureFucntionLockMibCommand
    {
        public async Task<SecureFucntionLockInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var isOn = await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_IsSecureFuntionLockOn(), token).ConfigureAwait(false);
            // A null reply is not 1 either, so a device that does not answer is reported as lock
            // off.
            if (isOn != 1)
            {
                return SecureFucntionLockInformation.CreateSecureFunctionLockOff();
            }

            // The order of this list sets both the order of the requests and the order of the
            // functions in the result.
            var functions = new List<KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>>
            {
                new KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>(SecureFucntionLockInformation.FucntionType.Print, new OID_IsSecureFuntionLockPrintEnable()),
                new KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>(SecureFucntionLockInformation.FucntionType.Scan, new OID_IsSecureFuntionLockScanEnable()),
                new KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>(SecureFucntionLockInformation.FucntionType.Copy, new OID_IsSecureFuntionLockCopyEnable()),
                new KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>(SecureFucntionLockInformation.FucntionType.FaxTx, new OID_IsSecureFuntionLockFaxTxEnable()),
                new KeyValuePair<SecureFucntionLockInformation.FucntionType, IntegerMIBQueryObject>(SecureFucntionLockInformation.FucntionType.FaxRx, new OID_IsSecureFuntionLockFaxRxEnable()),
            };
            var lockedFunctions = new List<SecureFucntionLockInformation.FucntionType>();
            foreach (var function in functions)
            {
                // The requests are sent one at a time. A reply of 0, another value or null leaves
                // that function out.
                if (await new SingleMibCommand().SendAsync(factory, ipAddress, function.Value, token).ConfigureAwait(false) == 1)
                {
                    lockedFunctions.Add(function.Key);
                }
            }
            // The list can be empty when the lock is on but no function answered 1.
            return SecureFucntionLockInformation.CreateSecureFunctionLockOn(lockedFunctions);
        }
    }
}
