/*
 * Sends "@PJL SET NOTIFYBRMAINTENANCE = ON" and parses the maintenance reply, identified as "@PJL
 * INFO BRMAINTENANCE", into supply statuses. The supply order list and life page count flag given
 * to the constructor are stored and passed to the parser on every query, so one instance always
 * parses with the same settings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrInfoMaintenancePJL
{
	public class NotifyBrMaintenancePJLCommand : PJLCommandCommon
	{
		/// <summary>
		/// Neither argument is checked here. They are used only when QueryAsync calls the parser.
		/// </summary>
		public NotifyBrMaintenancePJLCommand(List<SuppliesBaseInformation> orderOfSuppliesList, bool isEnableDisplyaLifePageCount)
			: base("@PJL SET NOTIFYBRMAINTENANCE = ON", "@PJL INFO BRMAINTENANCE")
		{
			OrderOfSuppliesList = orderOfSuppliesList;
			IsEnableDisplyaLifePageCount = isEnableDisplyaLifePageCount;
		}

		public async Task<List<ISupplyStatus>> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var rowData = await QueryAsyncRawString(communication, token).ConfigureAwait(false);
			return new BrInfoMaintenanceParser().Parse(OrderOfSuppliesList, IsEnableDisplyaLifePageCount, rowData);
		}

		private List<SuppliesBaseInformation> OrderOfSuppliesList { get; }

		private bool IsEnableDisplyaLifePageCount { get; }
	}
}
