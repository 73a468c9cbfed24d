/*
 * Sends "@PJL DINQUIRE SUPPLYTYPE" and passes the reply body, with its echoed command line
 * removed, to the supply method parser.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.SupplyMethod;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SupplyMethodPJL
{
	public class SupplyMethodPJLCommand : PJLCommandCommon
	{
		public SupplyMethodPJLCommand() : base("@PJL DINQUIRE SUPPLYTYPE", "@PJL DINQUIRE SUPPLYTYPE")
		{
		}

		public async Task<SuppliesMethodType> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawData(communication, token).ConfigureAwait(false);
			// The parser sees only the value text after the command line. If the reply does not
			// start with "@PJL ", the whole text is passed instead.
			return new SuppliesMethodTypeParser().Parse(data.DataStringWithoutPjlCommand);
		}
	}
}
