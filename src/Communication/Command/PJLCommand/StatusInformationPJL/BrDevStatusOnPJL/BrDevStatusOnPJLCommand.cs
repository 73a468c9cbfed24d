/*
 * Sends "@PJL SET NOTIFYBRDEVSTATUS=ON" and parses the device status from the reply, giving the
 * parser both the decoded text and the raw bytes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Status.BrDevStatusParser;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrDevStatusOnPJL
{
	public class BrDevStatusOnPJLCommand : PJLCommandCommon
	{
		public BrDevStatusOnPJLCommand() : base("@PJL SET NOTIFYBRDEVSTATUS=ON", "@PJL INFO BRDEVSTATUS")
		{
		}

		public async Task<BrDevStatusInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawData(communication, token).ConfigureAwait(false);
			return new BrDevStatusParser().Parse(data.DataString, data.RawData);
		}
	}
}
