/*
 * Sends bytes to a device over a new TCP connection on each call and reads the reply. Each send
 * connects to the address and port, 9100 by default, and applies CommunicationTimeout to reads and
 * writes. It then writes the data and lets ReadData gather 255-byte reads into one buffer. Reading
 * stops when the peer closes, when a CR LF FF terminator is seen (only if IsForPjl), or when an
 * IOException occurs after data has arrived. SendDataByPJLAsync also repeats whole reads up to
 * seven times until a reply starts with the expected response ID. Calls share only the timeout and
 * PJL flag set at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Threading;
using System.IO;

using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real
{
    /// <summary>
    /// TCP通信を提供する機能。
    /// </summary>
    public class BrTcpClient : IBrTcpClient
    {
        /// <summary>
        /// Pjl送受信時の最大試行回数
        /// </summary>
        private int MaxRetryCount { get; } = 7;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timeout">通信のタイムアウト時間</param>
        /// <param name="isForPjl">PJL送受信時のみ使用する場合は真 (既定: true)</param>
        public BrTcpClient(TimeSpan timeout, bool isForPjl = true)
        {
            // The timeout is cut to whole milliseconds for each stream; for example, 2.5 seconds
            // becomes 2500.
            this.CommunicationTimeout = timeout;
            // When this is false, IsLastOfPjlResponse always returns false, so a read ends only
            // when the peer closes or an IOException arrives after data.
            this.IsForPjl = isForPjl;
        }

        /// <summary>
        /// データ送信を非同期で実行する
        /// </summary>
        /// <param name="adder">アドレス</param>
        /// <param name="sendData">送信するデータ</param>
        /// <param name="portNumber">接続先ポート番号</param>
        /// <param name="isReadback">読み込みフラグ</param>
        /// <param name="cancellationToken">通信の終了を通知するキャンセル トークン</param>
        /// <returns>デバイスからの応答</returns>
        public Task<byte[]> SendDataAsync(
            string adder,
            byte[] sendData,
            int portNumber = 9100,
            bool isReadback = true,
            CancellationToken? cancellationToken = null)
        {
            // Runs SendData on a thread-pool thread, because the TcpClient constructor connects
            // synchronously and Write blocks.
            return Task.Run(async () => 
            {
                return await SendData(adder, sendData, portNumber, isReadback, cancellationToken).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// PJLによる通信
        /// </summary>
        /// <param name="adder">プリンタのIPアドレス。</param>
        /// <param name="portNumber">接続先ポート番号。</param>
        /// <param name="sendData">プリンタに送信する文字列。</param>
        /// <param name="isReadback">デバイスからの応答を受信する場合は真。 受信しない場合は偽。(規定: true) </param>
        /// <param name="cancellationToken">通信の終了を通知するキャンセル トークン</param>
        /// <returns>PJLチェック時のデバイスからの応答</returns>
        public async Task<byte[]> SendData(
            string adder,
            byte[] sendData,
            int portNumber = 9100,
            bool isReadback = true,
            CancellationToken? cancellationToken = null)
        {
            // The TcpClient constructor resolves and connects before it returns, so a failed
            // connection throws out of this method.
            using (var tcpClient = new TcpClient(adder, portNumber))
            {
                using (var networkStream = tcpClient.GetStream())
                {
                    networkStream.ReadTimeout = (int)this.CommunicationTimeout.TotalMilliseconds;
                    networkStream.WriteTimeout = (int)this.CommunicationTimeout.TotalMilliseconds;

                    // 送信
                    networkStream.Write(sendData, 0, sendData.Length);
                    // Cancellation is checked only after the write has completed, so the data has
                    // already been sent.
                    cancellationToken?.ThrowIfCancellationRequested();

                    // 応答がない場合は処理終了
                    if (!isReadback)
                    {
                        // Without readback the result is null, not an empty array.
                        return null;
                    }

                    // 応答を受信
                    var readData = await this.ReadData(networkStream, cancellationToken).ConfigureAwait(false);

                    // 終了処理
                    networkStream.Close();
                    // The using blocks would also dispose the stream and client; closing here
                    // happens before the reply is returned.
                    tcpClient.Close();

                    return readData;
                }
            }
        }

        /// <summary>
        /// PJLによる通信　β！
        /// </summary>
        /// <param name="adder">プリンタのIPアドレス。</param>
        /// <param name="portNumber">接続先ポート番号。</param>
        /// <param name="sendPJL">プリンタに送信する文字列。</param>
        /// <param name="receiveID"></param>
        /// <param name="cancellationToken">通信の終了を通知するキャンセル トークン</param>
        /// <returns>PJLチェック時のデバイスからの応答</returns>
        public async Task<string> SendDataByPJLAsync(
            string adder,
            string sendPJL,
            string receiveID,
            int portNumber = 9100,
            CancellationToken? cancellationToken = null)
        {
            // As in SendData, the connection is made by the constructor, and a failure to connect
            // throws to the caller.
            using (var tcpClient = new TcpClient(adder, portNumber))
            {
                using (var networkStream = tcpClient.GetStream())
                {
                    networkStream.ReadTimeout = (int)this.CommunicationTimeout.TotalMilliseconds;
                    networkStream.WriteTimeout = (int)this.CommunicationTimeout.TotalMilliseconds;

                    // 送信
                    byte[] sendPJLBytes = sendPJL.ConvertToByteCommand();
                    // The write is asynchronous, but the token is not passed to it; cancellation
                    // is checked only after the write finishes.
                    await networkStream.WriteAsync(sendPJLBytes, 0, sendPJLBytes.Length).ConfigureAwait(false);
                    cancellationToken?.ThrowIfCancellationRequested();

                    // 応答を受信
                    string responseString="";
                    byte[] receiveIDBytes = receiveID.ConvertToByteCommand();

                    //fixed loop because recieve data does not nessesearly has to receive correct data.
                    for (int count = 0; count < MaxRetryCount; count++)
                    {
                        // Each pass reads one complete reply through ReadData. A reply that does
                        // not start with receiveID is discarded and another read is tried. After
                        // MaxRetryCount passes, which is seven, without a match, responseString
                        // stays empty.
                        var readData = await this.ReadData(networkStream, cancellationToken).ConfigureAwait(false);
                        var readPJL = "";

                        if (readData != null)
                        {
                            readPJL = readData.ConvertToString();
                            //determine if the recieved data can be parsed.
                            if (readPJL.StartsWith(receiveID))
                            {
                                responseString = readPJL;
                                break;
                            }
                        }
                    }

                    // 終了処理
                    networkStream.Close();
                    tcpClient.Close();

                    // An empty string means no reply began with receiveID within the allowed
                    // passes.
                    return responseString;
                }
            }
        }

        /// <summary>
        /// データ読み込み関数　β！
        /// </summary>
        /// <param name="networkStream">起動対象のストリーム。</param>
        /// <param name="cancellationToken">通信の終了を通知するキャンセル トークン</param>
        /// <returns>読み込みデータ</returns>
        private Task<byte[]> ReadDataAsync(NetworkStream networkStream, CancellationToken? cancellationToken = null)
        {
            return Task.Run(async () =>
            {
                return await this.ReadData(networkStream, cancellationToken).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// データ読み込み関数
        /// </summary>
        /// <param name="networkStream">起動対象のストリーム。</param>
        /// <param name="cancellationToken">通信の終了を通知するキャンセル トークン</param>
        /// <returns>読み込みデータ</returns>
        private async Task<byte[]> ReadData(NetworkStream networkStream, CancellationToken? cancellationToken = null)
        {
            // Every chunk read is appended here, and the whole buffer is the result.
            using (var memoryStream = new MemoryStream())
            {
                // Counts IOExceptions that occur before any byte has been received.
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        // The token is checked only between reads, because a blocking Read is
                        // ended by the read timeout and not by cancellation.
                        cancellationToken?.ThrowIfCancellationRequested();

                        // 255byte以上は想定しない。（1byte×255byteとは限らない）
                        byte[] dataByte = new byte[255];
                        // Read blocks for up to ReadTimeout and may return fewer than 255 bytes,
                        // so a longer reply arrives over several passes. A timeout surfaces as
                        // IOException, which is handled below.
                        int recieveCount = networkStream.Read(dataByte, 0, dataByte.Length);

                        // 読み込み継続条件
                        //  ・デバイス側から送信した場合。
                        //　・PJLの場合、応答データの最後が「<CR><LF><FF>」で終端する。（0x0D,0x0A,0x0C）
                        if (recieveCount <= 0)
                        {
                            // A count of zero means the peer has closed its side, so whatever has
                            // been gathered so far is returned.
                            break;
                        }

                        memoryStream.Write(dataByte, 0, recieveCount);
                        WriteRecievedDataLog(dataByte.Take(recieveCount));

                        // The terminator is checked against everything gathered so far, not just
                        // the latest chunk.
                        if (IsLastOfPjlResponse(memoryStream.ToArray()))
                        {
                            break;
                        }
                    }
                    catch (IOException e)
                    {
                        // An IO error or timeout after some data has arrived is treated as the end
                        // of the reply, and the partial data is returned.
                        if (memoryStream.ToArray().Length != 0)
                        {
                            break;
                        }

                        // The check runs before the increment. Failures one to eight each wait a
                        // second and retry, with retryCount going from 0 to 7, and the ninth
                        // consecutive failure is rethrown.
                        if (retryCount > MaxRetryCount)
                        {
                            throw e;
                        }

                        retryCount++;
                        // Each retry waits one second on top of the read timeout that has already
                        // elapsed.
                        await Task.Delay(1000).ConfigureAwait(false);
                    }

                }
                // This is an empty array when the peer closed before sending anything.
                return memoryStream.ToArray();
            }
        }

        private void WriteRecievedDataLog(IEnumerable<byte> data)
        {
            try
            {
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// PJL応答データの終了かどうかの判定
        /// </summary>
        /// <param name="pjlResponse">PJLの応答</param>
        /// <returns>真の場合: 終了</returns>
        private bool IsLastOfPjlResponse(IEnumerable<byte> pjlResponse)
        {
            if (!IsForPjl)
            {
                return false;
            }
            // Fewer than three bytes cannot hold the three-byte terminator.
            if (pjlResponse.Count() < 3)
            {
                return false;
            }

            // Data read so far that ends in 0x0D 0x0A 0x0C ends the read, even when the end is split
            // across chunks.
            return pjlResponse.Skip(pjlResponse.Count() - 3).SequenceEqual(new byte[] { 0x0D, 0x0A, 0x0C });
        }

        /// <summary>
        /// PJL送受信時のみ使用するか
        /// </summary>
        private bool IsForPjl { get; }

        /// <summary>
        /// 通信のタイムアウト時間
        /// </summary>
        private TimeSpan CommunicationTimeout { get; }
    }
}
