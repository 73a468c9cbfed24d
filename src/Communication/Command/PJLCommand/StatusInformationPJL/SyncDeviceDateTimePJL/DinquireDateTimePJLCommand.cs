/*
 * PJL command that asks the device for its current date and time and parses the reply into a
 * DateTimeOffset.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL
{
    public class DinquireDateTimePJLCommand : PJLCommandCommon
    {
        /// <summary>
        /// The command text and the second base string are the same inquiry text.
        /// </summary>
        public DinquireDateTimePJLCommand()
            : base("@PJL DINQUIRE DATETIME", "@PJL DINQUIRE DATETIME")
        {
        }

        public async Task<DateTimeOffset> QueryAsync(
            ICommunicationByPJL communication,
            CancellationToken? token = null)
        {
            var value = await this.QueryAsyncRawData(communication, token).ConfigureAwait(false);
            // A malformed reply surfaces as the parser's CommandResponceParseException rather than
            // a format exception.
            return new DateTimeOffsetParser().ParseToDateTimeOffset(value.DataStringWithoutPjlCommand);
        }
    }
}
