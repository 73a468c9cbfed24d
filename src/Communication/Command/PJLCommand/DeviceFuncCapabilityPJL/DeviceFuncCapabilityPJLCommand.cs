/*
 * Asks the device for its function capabilities with "@PJL INFO FUNCCAPABILITY" and parses the
 * reply text into an array.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL
{
    public class DeviceFuncCapabilityPJLCommand : PJLCommandCommon, IDeviceFuncCapabilityPJLCommand
    {
        public DeviceFuncCapabilityPJLCommand() : base("@PJL INFO FUNCCAPABILITY", "@PJL INFO FUNCCAPABILITY")
        { }
        public async Task<DeviceFunctionCapability[]> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            try
            {
                var response = await QueryAsyncRawString(communication, token).ConfigureAwait(false);
                return new DeviceFunctionCapabilitiesParser().Parse(response).ToArray();
            }
            // putgetされた場合にはQustionリターンになる
            catch (PJLCommandException e) when (e.Result == BrCommunicationResult.Error_Qustion)
            {
                return new DeviceFunctionCapability[] { };
            }
        }

    }
}
