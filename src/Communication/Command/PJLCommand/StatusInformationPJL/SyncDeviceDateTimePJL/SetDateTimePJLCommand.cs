/*
 * Two commands that write the device's default DATETIME and DATETIMEOPT settings, both built from
 * the local time with its offset. Both use the single-argument base constructor, so no response ID
 * or reply flag is set, and the reply text is discarded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL
{
	public class SetDateTimePJLCommand : PJLCommandCommon
	{
		/// <summary>
		/// The timestamp is fixed when the object is constructed, so an instance used later still
		/// sends its construction time.
		/// </summary>
		public SetDateTimePJLCommand() : base($"@PJL DEFAULT DATETIME=\"{new DateTimeOffsetParser().ParseToStringForPJL(DateTimeOffset.Now)}\"")
		{
		}

		public async Task SetDateTimeAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			// Awaiting still raises PJLCommandException on a transport error or a "?" reply.
			await QueryAsyncRawData(communication, token).ConfigureAwait(false);
		}
	}

	public class SetDateTimeOptionPJLCommand : PJLCommandCommon
	{
		public SetDateTimeOptionPJLCommand() : base($"@PJL DEFAULT DATETIMEOPT=\"{new DateTimeOffsetParser().ParseToStringForPJL(DateTimeOffset.Now)}\"")
		{
		}

		public async Task SetDateTimeAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			await QueryAsyncRawData(communication, token).ConfigureAwait(false);
		}
	}
}
