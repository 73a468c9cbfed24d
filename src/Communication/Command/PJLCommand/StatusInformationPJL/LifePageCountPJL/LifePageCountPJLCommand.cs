/*
 * Sends "@PJL DINQUIRE PAGECNTFUNC" and turns the reply body into a yes/no flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.LifePageCountPJL
{
	public class LifePageCountPJLCommand : PJLCommandCommon, ILifePageCountPJLCommand
	{
		private const string EnableDisplayLifePageCountData = "1";

		public LifePageCountPJLCommand() : base("@PJL DINQUIRE PAGECNTFUNC", "@PJL DINQUIRE PAGECNTFUNC")
		{
		}

		/// <summary>
		/// 本体パネルのライフページ数表示機能が有効かどうかを取得する
		/// </summary>
		public async Task<bool> QueryIsEnableDisplayLifePageCountAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawData(communication, token).ConfigureAwait(false);
			// True only when the body after the echoed command line is exactly "1". "@PJL DINQUIRE
			// PAGECNTFUNC\r\n1\r\n\f" gives true, while "0", "1 " or an empty body give false.
			return data.DataStringWithoutPjlCommand == EnableDisplayLifePageCountData;
		}
	}
}
