/*
 * Queries model information with "@PJL INFO BRMODELINFO" and parses the reply. A second entry
 * point turns a "?" reply into a fixed placeholder result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.ModelInfo;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.ModelInfoPJL
{
	public class ModelInfoPJLCommand : PJLCommandCommon
	{
		public ModelInfoPJLCommand() : base("@PJL INFO BRMODELINFO", "@PJL INFO BRMODELINFO")
		{
		}

		/// <summary>
		/// A "?" reply throws PJLCommandException with Error_Qustion, which the method below
		/// catches.
		/// </summary>
		public async Task<ModelInfoPJLData> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var data = await QueryAsyncRawString(communication, token).ConfigureAwait(false);
			return new ModelInfomationParser().Parse(data);
		}

		/// <summary>
		/// INFO BRMODELINFOに対して"?"が返る機種があるため、例外的にこちらを使う
		/// 基本的に本体はレーザー機なら新しく、INFO BRMODELINFOに対応しており "?"は返さないが、
		/// INFO BRMODELINFOに対応していない機種の場合、レーザー機でも "?"が返る
		/// その場合にはレーザー対応機器とみなす
		/// </summary>
		public async Task<ModelInfoPJLData> QueryAsyncIfQuestionReturnedThenLaserModel(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			try
			{

				return await QueryAsync(communication, token).ConfigureAwait(false);
			}
			catch (PJLCommandException e) when (e.Result == BrCommunicationResult.Error_Qustion)
			{
				// The placeholder holds "?" as its first value, DeviceType.Illegal, false and an
				// empty supply-type list. Other PJLCommandException codes and other exceptions
				// still pass to the caller.
				return new ModelInfoPJLData("?", DeviceType.Illegal, false, new List<SuppliesDetailedType>());
			}
		}
	}
}
