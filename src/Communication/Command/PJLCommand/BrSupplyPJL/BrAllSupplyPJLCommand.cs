/*
 * Collects a device's full supply list by sending the single-page supply query again and again and
 * merging the pages. Each round's raw text is appended in arrival order, and its key/value pairs
 * are added to one list. The loop ends when a page reports DataEnd. A page with Error status stops
 * at once and gives a failed result that still holds the pairs and raw text gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrSupply;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL
{
    /// <summary>
    /// Result of the whole loop. RawResponseData is the raw text of every page joined without
    /// separators.
    /// </summary>
    public class BrAllSupplyPJLCommandResponse
	{
		public bool IsSuccessed { get; }
		/// <summary>
		/// Key:部材ID Value:値
		/// </summary>
		public List<KeyValuePair<string, string>> List { get; }
		public string RawResponseData { get; }
		public BrAllSupplyPJLCommandResponse(bool isSuccessed, List<KeyValuePair<string, string>> list, string rawResponseData)
		{
			IsSuccessed = isSuccessed;
			List = list;
			RawResponseData = rawResponseData;
		}
	}

	public class BrAllSupplyPJLCommand : IBrAllSupplyPJLCommand
	{
		public async Task<BrAllSupplyPJLCommandResponse> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var allList = new List<KeyValuePair<string, string>>();
			var responseRawData = new StringBuilder();
			
			BrSupplyPJLCommandResponse response;
			do
			{
				// A new single-page command is created each round, and any exception it throws
				// passes unchanged to the caller.
				response = await new BrSupplyPJLCommand().QueryAsync(communication, token);
				responseRawData.Append(response.RawResponseData);
				if (response.Status == SupplyPJLResponseStatus.Error)
				{
					return new BrAllSupplyPJLCommandResponse(false, allList, responseRawData.ToString());
				}
				allList.AddRange(response.List);
			}
			while (response.Status != SupplyPJLResponseStatus.DataEnd);

			return new BrAllSupplyPJLCommandResponse(true, allList, responseRawData.ToString());
		}
	}
}
