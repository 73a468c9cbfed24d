/*
 * Sets the device's date and time over PJL, but only when the device advertises the time-sync
 * capability, and reports the outcome as a boolean instead of throwing.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL
{
    public class SyncDeviceDateTimePJLCommand : ISyncDeviceDateTimePJLCommand
    {
        public async Task<bool> SetCurrentTimeAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            try
            {
                var capabilities = await new DeviceFuncCapabilityPJLCommand().QueryAsync(communication, token).ConfigureAwait(false);
                // Devices without the capability are never sent the set command, and the result is
                // false rather than an error.
                if (!capabilities.Contains(DeviceFunctionCapability.TimeSync))
                {
                    return false;
                }

                // Reaching the next line means the set command completed without an exception,
                // which is the only success check made.
                await new SetDateTimeOptionPJLCommand().SetDateTimeAsync(communication, token).ConfigureAwait(false);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
