/*
 * Base for the PJL command classes here: a subclass passes its command text, and optionally a
 * response ID, to the constructor. QueryAsyncRawData sends that text through ICommunicationByPJL.
 * A result other than NoError, or a "?" reply, becomes a PJLCommandException carrying the result
 * code, so subclasses only parse successful replies. QueryAsyncRawString returns only the text.
 * PJLResponceData also gives the raw bytes and the reply body without its echoed command line.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common
{
	public abstract class PJLCommandCommon : IPJLCommand
	{
		/// <summary>
		/// The two-argument form marks the command as expecting a reply identified by
		/// responcePJLCommanID. The one-argument form sets no ID and no reply flag.
		/// </summary>
		public PJLCommandCommon(string sendPJLCommanString, string responcePJLCommanID)
		{
			PjlCommandBaseString = new PJLCommandBaseString(sendPJLCommanString, responcePJLCommanID);
		}
		public PJLCommandCommon(string sendPJLCommanString)
		{
			PjlCommandBaseString = new PJLCommandBaseString(sendPJLCommanString);
		}

		public PJLCommandBaseString PjlCommandBaseString { get; }

		/// <summary>
		/// PJLCommandの実行
		/// </summary>
		/// <param name="communication">PJL送受信インターフェース</param>
		/// <returns>
		/// 文字列環境下で取得したPJLレスポンス.
		/// 言語依存文字列に関しては解決できません
		/// </returns>
		public async Task<string> QueryAsyncRawString(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var respons = await QueryAsyncRawData(communication, token).ConfigureAwait(false);
			return respons.DataString;
		}

		/// <summary>
		/// PJLCommandの実行
		/// </summary>
		/// <param name="communication">PJL送受信インターフェース</param>
		/// <returns>byte列環境下で取得したPJLレスポンス. 言語依存文字列に関しては解決できる </returns>
		public async Task<PJLResponceData> QueryAsyncRawData(ICommunicationByPJL communication, CancellationToken? token = null)
		{
			var result = await communication.QueryAsync(PjlCommandBaseString, token).ConfigureAwait(false);

			if (result.Result != BrCommunicationResult.NoError)
			{
				throw new PJLCommandException(result.Result);
			}

			if (IsResponceQuestion(result.ReceivedData))
			{
				throw new PJLCommandException(BrCommunicationResult.Error_Qustion);
			}
			return new PJLResponceData(result.ReceivedData, result.ReceivedRawData);
		}

		private void CheckResult(BrCommunicationReceiveResult result)
		{
			if (result.Result != BrCommunicationResult.NoError)
			{
				throw new PJLCommandException(result.Result);
			}

			if (IsResponceQuestion(result.ReceivedData))
			{
				throw new PJLCommandException(BrCommunicationResult.Error_Qustion);
			}
		}

		/// <summary>
		/// 不明なコマンドをおくると "?" が返る機種があるため
		/// </summary>
		private bool IsResponceQuestion(string responce) => responce.Split('\n').Take(2).Select(line => line.Trim('\r')).Select(line => line.Trim()).Select(line => line.Trim('\"')).Where(line => line == "?").Count() > 0;
	}

	public class PJLResponceData
	{
		public string DataString { get; }

		public string DataStringWithoutPjlCommand
		{
			get
			{
				if (!DataString.StartsWith("@PJL "))
				{
					return DataString;
				}
				var offset = DataString.IndexOf("\r\n");
				if (offset == -1)
				{
					return DataString;
				}

				return DataString.Substring(offset).Trim('\r', '\n', '\f');
            }
		}

		public byte[] RawData { get; }

		public PJLResponceData(string receivedData, byte[] receivedRawData)
		{
			DataString = receivedData;
			RawData = receivedRawData;
		}
	}

	public class PJLCommandBaseString
	{
		// PJLで送るコマンド
		public string SendPJLCommanString { get; }
		// PJLで返った結果の識別に利用するID
		public string ResponcePJLCommanID { get; }
		// ドキュメントにはコマンドが戻るという記述があるものの、
		// 実際にはResult:0x0060が返る場合がある機種でコマンドを返さないとうまくいかない(InkTankCommonで対応)ため判定フラグを追加
		public bool IsNeedResponce { get; }

		public PJLCommandBaseString(string sendPJLCommanString, string responcePJLCommanID)
		{
			SendPJLCommanString = sendPJLCommanString;
			ResponcePJLCommanID = responcePJLCommanID;
			IsNeedResponce = true;
		}

		public PJLCommandBaseString(string sendPJLCommanString)
		{
			SendPJLCommanString = sendPJLCommanString;
			ResponcePJLCommanID = null;
			IsNeedResponce = false;
		}
	}

	/// <summary>
	/// Carries the BrCommunicationResult that made a command fail, so callers can catch a single
	/// code with a when filter, as the subclasses do for Error_Qustion.
	/// </summary>
	public class PJLCommandException : Exception
	{
		public PJLCommandException(BrCommunicationResult result)
		{
			Result = result;
		}

		public PJLCommandException(BrCommunicationResult result, string message) : base(message)
		{
			Result = result;
		}

		public BrCommunicationResult Result { get; }
	}
}
