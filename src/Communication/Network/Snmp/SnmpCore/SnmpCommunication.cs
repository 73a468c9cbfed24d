/*
 * Sends SNMP requests to port 161 of a device and returns the variable bindings from the reply.
 * Each public async overload wraps a single item in a list if needed and runs the matching retry
 * method on a thread-pool task. The retry method calls the synchronous QueryMIB, which opens a
 * socket from the factory, sends one packet, reads one reply and parses it. Read requests carry
 * only MIB identifiers and use the community "public", while set requests pair each identifier
 * with its value and use "internal". The request ID counter is shared by reads and sets on the
 * same instance and grows with every attempt.
 */
using System;
using System.Collections.Generic;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDSetter;
using Norvirex.Common.DeviceControl;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.SnmpCore
{

    /// <summary>
    /// SNMP通信を行う。
    /// </summary>
    public class SnmpCommunication
    {
        /// <summary>
        /// SNMPポート
        /// </summary>
        private const int PORT_SNMP = 161;

        /// <summary>
        /// リクエストID用
        /// </summary>
        private int _requestID = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="bufferSize"></param>
        public SnmpCommunication(IBrNetworkClientFactory factory, int bufferSize = 1024)
        {
            // The factory supplies both the sockets and the connect timeout that QueryMIB applies
            // to every socket it creates.
            Factory = factory;
            // This is the byte count passed to the single Receive call made per request; the
            // default is 1024.
            BufferSize = bufferSize;
        }

        /// <summary>
        /// 受信バッファサイズ
        /// </summary>
        private int BufferSize { get; }

        /// <summary>
        /// ソケット生成用ファクトリ
        /// </summary>
        private IBrNetworkClientFactory Factory { get; }


        #region --- データ登録 ---
        /// <summary>
        /// 指定したMIBをQueryする
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="mib"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public Task<List<KeyValuePair<BrMIB, BrAsn1Node>>> QueryMIBAsync(IBrIPAddress destination, MIBQueryObject mib, CancellationToken? token = null)
        {
            // A single query object is wrapped in a one-element list, so one-item and many-item
            // calls share the list overload and its retry path.
            var mibList = new List<MIBQueryObject> { mib };
            return QueryMIBAsync(destination, mibList, token);
        }

        /// <summary>
        /// 指定したMIBをQueryする
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="mibList"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public Task<List<KeyValuePair<BrMIB, BrAsn1Node>>> QueryMIBAsync(IBrIPAddress destination, List<MIBQueryObject> mibList, CancellationToken? token = null)
        {
            // Task.Run moves the blocking socket work, including the 200 ms pauses between
            // retries, onto a thread-pool thread; the exception from the last attempt, or a
            // cancellation, surfaces when the task is awaited.
            return Task.Run(() =>
            {
                // The result can be null when the device replied with an invalid packet or an SNMP
                // error status; that case counts as a result and is not retried.
                return QueryMIBRetry(destination, mibList,token);
            });
         }

        /// <summary>
        /// 指定したMIBをQueryする
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="mib"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public Task<List<KeyValuePair<BrMIB, BrAsn1Node>>> QueryMIBAsync(IBrIPAddress destination, MIBSetObject mib, CancellationToken? token = null)
        {
            // Same wrapping as the read overload, here for set objects.
            var mibList = new List<MIBSetObject> { mib };
            return QueryMIBAsync(destination, mibList, token);
        }

        /// <summary>
        /// 指定したMIBをQueryする
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="mibs"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public Task<List<KeyValuePair<BrMIB, BrAsn1Node>>> QueryMIBAsync(IBrIPAddress destination, List<MIBSetObject> mibs, CancellationToken? token = null)
        {
            // As with reads, the set request runs with retries on a pool thread.
            return Task.Run(() =>
            {
                return QueryMIBRetry(destination, mibs,token);
            });
        }

        #endregion

        #region MIB Query使用方法

        #region メソッド

        /// <summary>
        /// 指定したMIBを取得するSNMPリクエストを送信し、結果を返します。
        /// </summary>
        /// <param name="destination">送信先</param>
        /// <param name="mibList">MIB Queryしたいもの</param>
        /// <param name="token"></param>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> QueryMIB(
            IBrIPAddress destination
            , List<MIBQueryObject> mibList
           , CancellationToken? token = null)
        {
            // A new socket is created and disposed for every attempt, so each retry connects again
            // from scratch.
            using (var socket = Factory.CreateSocket())
            {
                // connect
                socket.SetTimeout((int)Factory.ConnectionTimeout.TotalMilliseconds);
                socket.Connect(destination, PORT_SNMP);

                // create request packet
                List<BrMIB> brMibList = mibList.Select(mib => mib.Mib).ToList();
                // The ID is post-incremented, so successive requests from this instance use 0, 1,
                // 2 and so on; only the MIB identifiers are sent, without values.
                var request = new BrSnmpPacket(_requestID++, brMibList, 0, "public");
                socket.Send(request.ReadPacket());

                // Cancellation is checked only after the send and after the receive, not before
                // connecting, so a token that is already cancelled still lets one request go out.
                token?.ThrowIfCancellationRequested();
                // receive response
                byte[] responseBytes = socket.Receive(BufferSize);

                // A cancel requested while Receive was blocking is noticed here, before parsing;
                // the resulting OperationCanceledException passes the retry filter and is not
                // retried.
                token?.ThrowIfCancellationRequested();
                // parse response
                var response = new BrSnmpPacket(responseBytes);

                // A malformed reply yields null rather than an exception, so QueryMIBRetry returns
                // it at once.
                if (!response.IsValidPacket())
                {
                    return null;
                }

                // Any error status from the agent also gives null, so callers must check for null
                // before using the list.
                if (response.GetError() != BrSnmpPacket.SnmpPacketError.NoError)
                {
                    return null;
                }

                return response.GetResults();
            }

        }
        /// <summary>
        /// QueryMIBを引数にて渡されたパラメータで実行し、
        /// 例外が発生した場合はMIB Queryをリトライします。
        /// </summary>
        /// <param name="destination">送信先</param>
        /// <param name="mibList">MIB Queryしたいもの</param>
        /// <param name="token"></param>
        /// <param name="retryCount"></param>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> QueryMIBRetry(
            IBrIPAddress destination
            , List<MIBQueryObject> mibList
           , CancellationToken? token = null, int retryCount = 3)
        {

            // count holds the number of retries already used.
            var count = 0;

            // The loop ends only by returning a result, null included, or by throwing.
            while (true)
            {
                // The filter lets OperationCanceledException from the token checks pass straight
                // out; every other exception type is caught and retried.
                try
                {
                    return QueryMIB(destination, mibList, token);
                }
                catch (Exception ex)
                when (!(ex is System.OperationCanceledException))
                {
                    // The post-increment compares before counting: with retryCount 3, failures at
                    // count 0, 1 and 2 are retried and the fourth failure, at count 3, throws, so
                    // there are four attempts in all; retryCount 0 gives one attempt.
                    if (count++ < retryCount)
                    {
                        // A fixed 200 ms pause blocks the pool thread between attempts.
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    // After the last allowed attempt, its exception goes to the caller.
                    throw ex;
                }
            }
         }

        /// <summary>
        /// 指定したMIBを設定するSNMPリクエストを送信し、結果を返します。
        /// </summary>
        /// <param name="destination">送信先</param>
        /// <param name="mibList">設定したいMIB</param>
        /// <param name="token"></param>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> QueryMIB(
            IBrIPAddress destination
            , List<MIBSetObject> mibList
           , CancellationToken? token = null)
        {
            // The connection steps are the same as in the read overload; only the packet differs.
            using (var socket = Factory.CreateSocket())
            {
                // connect
                socket.SetTimeout((int)Factory.ConnectionTimeout.TotalMilliseconds);
                socket.Connect(destination, PORT_SNMP);

                // create request packet
                var brMibList = mibList.Select(mib => new KeyValuePair<BrMIB, BrAsn1Node>(mib.Mib, mib.SetValue)).ToList();
                // Builds a SetRequest whose bindings pair each MIB with its SetValue. The packet
                // uses the community "internal" and draws on the same _requestID counter as read
                // requests.
                var request = new BrSnmpPacket(BrAsn1ProtocolDataUnit.Function.SetRequest, _requestID++, brMibList, 0, "internal");
                socket.Send(request.ReadPacket());

                // As with reads, cancellation is not checked until the request has already been
                // sent.
                token?.ThrowIfCancellationRequested();
                // receive response
                byte[] responseBytes = socket.Receive(BufferSize);

                token?.ThrowIfCancellationRequested();
                // parse response
                var response = new BrSnmpPacket(responseBytes);

                // An invalid reply gives null, so the retry method does not repeat the set.
                if (!response.IsValidPacket())
                {
                    return null;
                }

                // An agent error status also gives null, not an exception.
                if (response.GetError() != BrSnmpPacket.SnmpPacketError.NoError)
                {
                    return null;
                }

                // The bindings are returned as the agent reported them in its reply.
                return response.GetResults();
            }

        }


        /// <summary>
        /// QueryMIBを引数にて渡されたパラメータで実行し、
        /// 例外が発生した場合はMIB Queryをリトライします。
        /// </summary>
        /// <param name="destination">送信先</param>
        /// <param name="mibList">設定したいMIB</param>
        /// <param name="token"></param>
        /// <param name="retryCount"></param>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> QueryMIBRetry(
            IBrIPAddress destination
            , List<MIBSetObject> mibList
           , CancellationToken? token = null, int retryCount = 3)
        {
            // リトライ回数用変数を用意している
            int count = 0;
            // 成功するか上限に達するまで回す

            while (true)
            {
                // 例外が発生した場合は、次の処理へ移行
                try
                {
                    // パラメータを指定して実行
                    return QueryMIB(destination, mibList, token);
                }
                catch (Exception ex)
                when (!(ex is System.OperationCanceledException))
                {
                    // リトライ回数が上限未満であればリトライする
                    if (count++ < retryCount)
                    {
                        // The same 200 ms pause and four-attempt limit, with the default
                        // retryCount of 3, apply as in the read retry.
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }

                    // MIB Query上限に達した際、例外を呼び出し元にスローする
                    throw ex;
                }
            }
        }

        #endregion

        #endregion
    }
}
