/*
 * PJL command that turns on device status reporting and parses the device's status reply.
 * CreateForDocumentScannerAsync sends it through the raw-data query only as a support probe;
 * QueryAsync instead reads the reply as a string and hands it to the USTATUS parser.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.ModelInfoPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Status.UStatus;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.UStatusOnPJL
{
    public class UStatusOnPJLCommand : PJLCommandCommon
    {
        /// <summary>
        /// The first string sets reporting on; the second is the same command without "=ON".
        /// </summary>
        public UStatusOnPJLCommand()
            : base("@PJL USTATUS DEVICE=ON", "@PJL USTATUS DEVICE")
        {
        }

        public async Task<UStatusInformation> QueryAsync(
            ICommunicationByPJL communication,
            CancellationToken? token = null)
        {
            // Uses the raw string rather than the raw-data form the support probe uses, because
            // the parser takes the reply text.
            var resultString = await this.QueryAsyncRawString(communication, token).ConfigureAwait(false);
            return new UStatusParser().Parse(resultString);
        }
    }
}
