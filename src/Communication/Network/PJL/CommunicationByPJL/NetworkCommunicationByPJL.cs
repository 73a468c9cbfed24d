/*
 * Runs PJL queries against a single network device. Each QueryAsync gets a new TCP client from the
 * factory and sends the command text to the destination on port 9100. It waits for a reply
 * beginning with the command's response ID, then wraps the text and its bytes in a
 * BrCommunicationReceiveResult. Errors other than cancellation become an OtherError result instead
 * of exceptions. Since no connection is kept between calls, Dispose has nothing to release.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Network.PJL.CommunicationByPJL
{
    /// <summary>
    /// ネットワーク経由でPJLによる通信プロセスを管理するクラス
    /// 　　　クラス名: NetworkCommunicationByPJL
    /// 　　　概　　要： SDK2で使用する通信処理クラス。
    /// 　　　　　　　　　PJLに関する通信処理を実行する。
    /// 　　　備　　考： 生成にファクトリーを必要とする。
    /// </summary>
    public class NetworkCommunicationByPJL : ICommunicationByPJL
    {
        /// <summary>
        /// ファクトリー
        /// </summary>
        private IBrNetworkClientFactory Factory { get; }
        /// <summary>
        /// 通信の待機時間
        /// </summary>
        public TimeSpan CommunicationTimeout { get; }
        /// <summary>
        /// 接続するデバイスのIPアドレス
        /// </summary>
        public IBrIPAddress Destination { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="factory">ファクトリークラス</param>
        /// <param name="destination">接続するデバイスのIPアドレス</param>
        public NetworkCommunicationByPJL(IBrNetworkClientFactory factory, IBrIPAddress destination)
        {
            this.Factory = factory;
            // The timeout value is copied from the factory once, at construction.
            this.CommunicationTimeout = factory.ConnectionTimeout;
            this.Destination = destination;
        }

        /// <summary>
        /// PJLによる取得
        /// </summary>
        /// <param name="pjlBaseString">送信するコマンドの情報</param>
        /// <param name="token">キャンセル用に使うトークン</param>
        /// <returns>コマンド取得の結果</returns>
        public async Task<BrCommunicationReceiveResult> QueryAsync(PJLCommandBaseString pjlBaseString, CancellationToken? token = null)
        {
            try
            {
                // The port is fixed at 9100, whatever default the client defines.
                var responcePJL = await
                    Factory.CreateTcpClient().SendDataByPJLAsync(Destination.GetIPAddressString(),
                                                pjlBaseString.SendPJLCommanString,
                                                pjlBaseString.ResponcePJLCommanID,
                                                9100, token).ConfigureAwait(false);
                // An empty reply still yields NoError here, so an empty response string can sit
                // beside a success code.
                return new BrCommunicationReceiveResult(BrCommunicationResult.NoError, responcePJL, responcePJL.ConvertToByteCommand());
            }
            catch(System.Exception e) when(!(e is System.OperationCanceledException))
            {
                // The filter lets OperationCanceledException propagate to the caller. Every other
                // failure, including failing to connect, is reduced to OtherError with no detail.
                return new BrCommunicationReceiveResult(BrCommunicationResult.OtherError);
            }
        }

        /// <summary>
        /// IDisposable実装
        /// 　TCPクライアントは毎回生成しているので
        /// 　ここでは何もしない。
        /// </summary>
        public void Dispose()
        {
        }

    }
}
