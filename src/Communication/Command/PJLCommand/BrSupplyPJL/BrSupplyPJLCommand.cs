/*
 * Sends one "@PJL INFO BRSUPPLY" query, using the same string as the response ID, and hands the
 * raw reply text to the supply parser. BrAllSupplyPJLCommand calls this repeatedly until the
 * parsed status marks the end of the data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrSupply;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL
{
	/// <summary>
	/// One page of supply data: the reply text, the status that tells the caller whether to ask
	/// again, and the pairs parsed from this page alone.
	/// </summary>
	public class BrSupplyPJLCommandResponse
	{
		public string RawResponseData { get; }
		public SupplyPJLResponseStatus Status { get; }
		public List<KeyValuePair<string, string>> List { get; }
		public BrSupplyPJLCommandResponse(string rawResponseData, SupplyPJLResponseStatus status, List<KeyValuePair<string, string>> list)
		{
			RawResponseData = rawResponseData;
			Status = status;
			List = list;
		}
	}

	public class BrSupplyPJLCommand : PJLCommandCommon, IBrSupplyPJLCommand
	{
		public BrSupplyPJLCommand() : base("@PJL INFO BRSUPPLY", "@PJL INFO BRSUPPLY")
		{
		}

		public async Task<BrSupplyPJLCommandResponse> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawString(communication, token).ConfigureAwait(false);
			return new BrSupplyPJLCommandResponseParser().Parse(data);
		}
	}
}
