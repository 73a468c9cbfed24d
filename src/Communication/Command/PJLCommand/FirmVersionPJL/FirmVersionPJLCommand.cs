/*
 * Reads firmware information either with the PJL "@PJL INFO BRFIRMWARE" query or, in
 * QueryByHttpOverUSB, through MIB reads over an HTTP-to-USB bridge. The PJL path throws on
 * communication errors. The bridge path returns null whenever the bridge, the device lookup or an
 * HTTP request fails, or when no values come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Firmversion;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.Common.DeviceControl;
using HttpToUsbBridgeClient;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.FirmVersionPJL
{
	public class FirmVersionPJLCommand : PJLCommandCommon, IFirmVersionPJLCommand
	{
		public FirmVersionPJLCommand() : base("@PJL INFO BRFIRMWARE", "@PJL INFO BRFIRMWARE")
		{
		}

		public async Task<FirmwareInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawString(communication, token).ConfigureAwait(false);
			return new FirmwareVersionParser().Parse(data);
		}

		public async Task<FirmwareInformation> QueryByHttpOverUSB(int venderID, int productID, CancellationToken? token = null)
		{
			var bridgeClient = new BridgeClientWrapper();
			if (bridgeClient.CanConnectToBridge() != BridgeClient.ResultCode.Success)
			{
				return null;
			}

			// IDs are formatted as four-digit lowercase hex, so 1234 becomes "04d2".
			var (result, url) = bridgeClient.GetDeviceUrl(venderID.ToString("x04"), productID.ToString("x04"), "");
			if (result != BridgeClient.ResultCode.Success)
			{
				return null;
			}
			if (string.IsNullOrEmpty(url))
			{
				return null;
			}

			// Cancellation is checked only here, before the loop, and the awaited MIB requests get
			// no token.
			token?.ThrowIfCancellationRequested();

			var results = new List<string>();
			var isLoop = true;
			// Indexes 1 to 32 are requested one at a time. A null value for the queried MIB ends
			// the loop, so values stop at the first missing index.
			foreach (var i in Enumerable.Range(1, 32))
			{
				var mib = new OID_FirmwareVersionBase(i).Mib;
				var (firmRawDataTuples, status) = await MibViaHttpClient.GetMibsAsync(url.Replace("http://", ""), new List<BrMIB> { mib }, ',').ConfigureAwait(false);
				if (status != System.Net.HttpStatusCode.OK)
				{
					return null;
				}

				foreach (var (queryMib, rawData) in firmRawDataTuples)
				{
					if (!Equals(mib, queryMib))
					{
						continue;
					}

					if (rawData == null)
					{
						isLoop = false;
						break;
					}
					// Each value arrives as hex text, which is decoded to bytes and then read as
					// UTF-8, so "4142" gives "AB".
					results.Add(System.Text.Encoding.UTF8.GetString(Convert.FromHexString(rawData)));
				}

				if (!isLoop)
				{
					break;
				}
			}

			if (results.Count() > 0)
			{
				return new FirmwareVersionParser().Parse(results);
			}
			else
			{
				return null;
			}
		}
	}
}
