/*
 * Serialises PJL traffic with a USB device through one background thread. QueryAsync adds a
 * PjlSendData to a shared queue under LockObject and waits on it. The thread, started by the
 * constructor, wakes every 500 ms, drops cancelled entries, opens the connection if needed and
 * sends the at-open commands, then sends every Ready entry. It reads replies until a read returns
 * no data and gives each reply to the queued commands whose response ID begins its text. Replies
 * to the at-open commands are cached, and later commands with the same text are not sent again but
 * answered from that cache. Any failing step fails every queued entry, clears the cache and closes
 * the connection, and the next cycle reopens it.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real
{
    /// <summary>
    /// USB機器とPJL通信を管理するクラス
    /// </summary>
    public class UsbCommunicationByPJL : ICommunicationByPJL, IDisposable

    {
        /// <summary>
        /// 応答なし受信時リトライ回数
        /// </summary>
        static private readonly int NO_RESPONSE_RECEIVE_RETRY_COUNT = 10;

        /// <summary>
        /// The thread starts in the constructor, so the object is live as soon as it exists; a null
        /// list means no at-open commands and a null timeout means 30 seconds.
        /// </summary>
        public UsbCommunicationByPJL(IBrUsbCommunication brUsbConnection, List<PJLCommandBaseString> pjlListAtOpen = null, TimeSpan? communicationTimeout = null)
        {
            UsbConnection = brUsbConnection;
            PjlListForSendingAtOpen = pjlListAtOpen ?? new List<PJLCommandBaseString>();
            CommunicationTimeout = communicationTimeout ?? TimeSpan.FromSeconds(30);
            CommunicationThread = new Thread(new ThreadStart(CommunicationThreadFunc));
            CommunicationThread.Start();
        }

        #region --- メンバ変数 ---

        /// <summary>
        /// PJLコマンド送信用スレッド
        /// </summary>
        Thread CommunicationThread { get; }

        /// <summary>
        /// USB通信用クラス
        /// </summary>
        IBrUsbCommunication UsbConnection { get; }
        #endregion



        #region --- メンバ変数 ---

        /// <summary>
        /// 通信タイムアウト
        /// </summary>
        public TimeSpan CommunicationTimeout { get; }

        /// <summary>
        /// オープン時に送信するPjlコマンドのリスト
        /// </summary>
        List<PJLCommandBaseString> PjlListForSendingAtOpen { get; }

        /// <summary>
        /// PjlListForSendingAtOpenに対する応答データ
        /// </summary>
        Dictionary<string, BrCommunicationReceiveResult> PjlResponseOfPjlListForSendingAtOpen { get; } = new Dictionary<string, BrCommunicationReceiveResult> { };

        /// <summary>
        /// 送信するPjlコマンドのリスト
        /// </summary>
        List<PjlSendData> PjlQueryList { get; } = new List<PjlSendData>();

        /// <summary>
        /// スレッド間同期オブジェクト       
        /// </summary>
        Object LockObject { get; } = new Object();

        /// <summary>
        /// 通信スレッド終了フラグ
        /// </summary>
        bool IsMonitoringEnd { get; set; } = false;
        #endregion


        #region --- スレッド ---

        /// <summary>
        /// 通信スレッドの終了を行う
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The end flag is read only at the top of the thread's loop, so Join waits for the
            // current cycle, with its 500 ms sleep and any reading in progress, to finish.
            if (!disposedValue)
            {
                IsMonitoringEnd = true;
                CommunicationThread.Join();
                // By this point the thread has already run Close(OtherError) after leaving its
                // loop, so pending queries are failed before the connection is disposed.
                UsbConnection.Dispose();
                disposedValue = true;
            }
        }
        private bool disposedValue = false;

        ~UsbCommunicationByPJL()
        {
            // Runs the same stop, join and dispose sequence when the object is collected without
            // Dispose being called.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region --- QueryAsync ---
        /// <summary>
        /// PJLコマンドを送る
        /// </summary>
        /// <param name="pjlBaseString"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        /// <exception cref="SocketException"></exception>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="ObjectDisposedException"></exception>
        /// <exception cref="IndexOutOfRangeException"></exception>
        public async Task<BrCommunicationReceiveResult> QueryAsync(PJLCommandBaseString pjlBaseString, CancellationToken? token = null)
        {
            var sendData = new PjlSendData(pjlBaseString, token);

            lock (LockObject)
            {
                // The entry starts Ready and goes out in the next SendPjls pass of the thread.
                PjlQueryList.Add(sendData);
            }

            // This returns the stored result, or an ErrorTimeout result after
            // CommunicationTimeout. Cancelling the token does not end this wait directly:
            // CheckCancel on the thread stores an OtherError result for it.
            var result = await sendData.QueryResultAsync(CommunicationTimeout).ConfigureAwait(false);
            // If the token was cancelled, the caller gets OperationCanceledException instead of
            // the stored result, even when a reply had arrived.
            token?.ThrowIfCancellationRequested();

            return result;
        }

        #endregion

        #region --- スレッド ---



        /// <summary>
        /// 送受信スレッド用関数
        /// OpenしてPJL送信、PJL受信を行う。
        /// </summary>
        private void CommunicationThreadFunc()
        {
            while (!IsMonitoringEnd)
            {
                // This sets the pace of the loop; a query added after this cycle's SendPjls has
                // run waits for the next cycle.
                Thread.Sleep(500);
                var result = SendAndReceive();
                if (result != BrCommunicationResult.NoError )
                {
                    // A failure anywhere in the cycle fails every queued query with that result
                    // and closes the link; the next cycle opens it again.
                    Close(result);
                }
            }
        
            // 終了要求発生時にCancel扱いにする
            Close(BrCommunicationResult.OtherError);
        }


        /// <summary>
        /// PJL送受信
        /// </summary>
        /// <returns></returns>
        /// <exception cref="SocketException"></exception>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="ObjectDisposedException"></exception>
        /// <exception cref="IndexOutOfRangeException"></exception>
        private BrCommunicationResult SendAndReceive()
        {
            // Cancelled entries are removed before anything is sent, so they never reach the
            // device.
            CheckCancel();

            var result = Open();
            if (result != BrCommunicationResult.NoError)
            {
                return result;
            }

            result = SendPjls();
            if (result != BrCommunicationResult.NoError)
            {
                return result;
            }

            // Receiving starts only after every Ready entry has been sent in this cycle.
            return ReceiveResponces();
        }


        /// <summary>
        /// オープン処理
        /// </summary>
        /// <returns></returns>
        private BrCommunicationResult Open()
        {
            // オープンしていたら処理は実行しない
            if (UsbConnection.IsOpened) { return BrCommunicationResult.NoError; }

            // While closed, an open is tried in every cycle; a failure goes back to the loop,
            // which runs Close and fails any queued queries.
            var result = UsbConnection.Open();
            if (result != BrCommunicationResult.NoError)
            {
                return result;
            }

            // The at-open commands are sent again after every reopen, without waiting for replies
            // here; ReceiveResponces picks up and caches their replies in the same cycle.
            foreach (var command in PjlListForSendingAtOpen)
            {
                result = UsbConnection.SendPjl(command.SendPJLCommanString);
                if (result != BrCommunicationResult.NoError)
                {
                    return result;
                }
            }
            return BrCommunicationResult.NoError;
        }

        /// <summary>
        /// クローズ
        /// </summary>
        /// <param name="result">理由</param>
        private void Close(BrCommunicationResult result)
        {
            // Every queued entry, whatever its state, gets the failure result, so callers waiting
            // in QueryResultAsync return it instead of waiting out the timeout.
            lock (LockObject)
            {
                foreach (var command in PjlQueryList)
                {
                    command.NotifyCancel(result);
                }

                // 通信不可能にする。
                PjlQueryList.Clear();

                // The cached at-open replies are dropped because the next open sends those
                // commands again and fills the cache anew.
                PjlResponseOfPjlListForSendingAtOpen.Clear();
            }

            UsbConnection.Close();
        }


        /// <summary>
        /// PJLコマンドを送る
        /// </summary>
        /// <returns></returns>
        private BrCommunicationResult SendPjls()
        {
            // The lock is held across the USB sends, so QueryAsync callers block on adding entries
            // until this cycle's sends finish.
            lock (LockObject)
            {
                foreach (var command in PjlQueryList)
                {
                    // Only Ready entries are sent; Sended ones stay queued until a reply arrives.
                    if (command.State == PjlSendData.Statement.Ready)
                    {
                        // A command whose text equals an at-open command is not sent again; it is
                        // marked Sended and answered from the cached reply when a read returns no
                        // data.
                        if (IsSameCommandToCommandSendingAtOpen(command))
                        {
                            // 同じコマンドを登録した場合
                            command.SetState(PjlSendData.Statement.Sended);
                        }
                        else
                        {
                            var result = UsbConnection.SendPjl(command.CommandString.SendPJLCommanString);
                            if (result != BrCommunicationResult.NoError)
                            {
                                // A send failure stops the rest of the list; the thread then
                                // closes the link and fails every entry, including those already
                                // sent.
                                return result;
                            }
                            command.SetState(PjlSendData.Statement.Sended);

                            // A command that expects no reply succeeds right after sending and is
                            // removed later in ReceiveResponces.
                            if (!command.CommandString.IsNeedResponce)
                            {
                                command.NotifySuccess();
                            }
                        }
                    }
                }
            }
            return BrCommunicationResult.NoError;
        }

        #region Receive
        /// <summary>
        /// 応答受信    
        /// </summary>
        /// <returns></returns>
        private BrCommunicationResult ReceiveResponces()
        {
            // Each non-empty read is taken as one reply; the first empty read ends the cycle.
            while (true)
            {
                // The result holds the whole text gathered for one reply, or empty text when
                // nothing came.
                var result = ReceiveResponce();

                // A read error ends the cycle and leads the thread to Close.
                if (result.Result != BrCommunicationResult.NoError)
                {
                    return result.Result;
                }

                // Under the lock, a non-empty reply goes to every queued command that expects a
                // response and whose response ID begins the reply text, whatever its state, so
                // commands that share an ID all get the same reply. It is also cached for each
                // at-open command with a matching ID, replacing any earlier entry.
                lock (LockObject)
                {
                    // At-open duplicates are answered only on an empty read, and only if a reply
                    // for their text is cached; otherwise they stay Sended for a later cycle.
                    if (string.IsNullOrEmpty(result.ReceivedData))
                    {
                        // 受信応答が無い場合
                        // オープン時に送信したコマンドと同じコマンドには記憶している応答を返す。
                        GetSameCommandToCommandSendingAtOpen()
                            .Where(command => PjlResponseOfPjlListForSendingAtOpen.ContainsKey(command.CommandString.SendPJLCommanString))
                            .ToList()
                            .ForEach(command => command.NotifySuccess(PjlResponseOfPjlListForSendingAtOpen[command.CommandString.SendPJLCommanString]));
                        // This also removes entries that SendPjls already marked successful
                        // because they need no reply.
                        RemoveQueryCommand(PjlSendData.Statement.Successed);
                        break;
                    }

                    // 応答があったものの応答解析する
                    PjlQueryList.Where(command => command.CommandString.IsNeedResponce)
                                .Where(command => result.ReceivedData.StartsWith(command.CommandString.ResponcePJLCommanID))
                                .ToList()
                                .ForEach(command => command.NotifySuccess(result));

                    // 応答を受け取ったコマンドは削除する
                    RemoveQueryCommand(PjlSendData.Statement.Successed);

                    // 受け取ったメッセージで必要なコマンドを記憶する
                    PjlListForSendingAtOpen.Where(command => result.ReceivedData.StartsWith(command.ResponcePJLCommanID))
                       .ToList()
                       .ForEach(command => PjlResponseOfPjlListForSendingAtOpen[command.SendPJLCommanString] = result);
                }
            }
            // Reached only after an empty read breaks the loop.
            return BrCommunicationResult.NoError;
        }

        /// <summary>
        /// 応答受信
        /// </summary>
        /// <param name="preReceivedData"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private BrCommunicationReceiveResult ReceiveResponce(byte[] preReceivedData = null,int count = 0)
        {
            // Each call makes one read from the USB connection; chunks of a longer reply are
            // joined by recursion.
            var result = UsbConnection.ReceiveData();

            if (result.Result != BrCommunicationResult.NoError)
            {
                return result;
            }

            // 初回受信データを前段受信データを加え改めて文字列化する
            var receivedRawData = (preReceivedData?.Concat(result.ReceivedRawData))?.ToArray() 
                                 ?? result.ReceivedRawData ?? new byte[] { };

            // The whole buffer gathered so far is converted, not just the latest chunk, so the
            // text covers the full reply.
            string receivedString = PJLByteDataConverter.ConvertToString(receivedRawData);

            var recevedResult = new BrCommunicationReceiveResult(result.Result, receivedString, receivedRawData);

            // 受信データが無かった場合は前段受信データがあれば再受信する
            if (result.ReceivedRawData == null || result.ReceivedRawData.Count() == 0)
            {
                // With no earlier data, an empty read returns at once as "no reply". With earlier
                // data, empty reads are retried at once without a sleep: count runs 0, 1, 2 and so
                // on, and the call with count 11 gives up, so up to 12 consecutive empty reads
                // return the partial data.
                if (preReceivedData == null || count > NO_RESPONSE_RECEIVE_RETRY_COUNT)
                {
                    return recevedResult;
                }

                return ReceiveResponce(recevedResult.ReceivedRawData, ++count);
            }

            // A reply counts as complete when the last byte of the latest chunk is 12; otherwise
            // the code waits 500 ms and reads again with the data so far.
            if (result.ReceivedRawData.Last() == 12)
            {
                return recevedResult;
            }

            Thread.Sleep(500);
            // count is not passed on, so it restarts at 0 after every non-empty chunk.
            return ReceiveResponce(recevedResult.ReceivedRawData);
        }
        #endregion

        #endregion



        #region --- 共通 ---
        /// <summary>
        /// キャンセルのチェックを行う
        /// </summary>
        /// <exception cref="IndexOutOfRangeException">Thrown when the index is out of range</exception>
        /// <exception cref="OperationCanceledException">Thrown when the token has had cancellation requested</exception>
        /// <exception cref="SocketException">
        /// An error occurred when attempting to access the socket.
        /// See the Remarks section for more information.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Thrown when the socket has been closed
        /// </exception>
        private void CheckCancel()
        {
            lock (LockObject)
            {
                // Cancelled entries get OtherError, so the waiting caller wakes and then throws
                // from QueryAsync's token check.
                PjlQueryList.Where(command => command.CancellationToken?.IsCancellationRequested == true)
                    .ToList()
                    .ForEach(command => command.NotifyCancel(BrCommunicationResult.OtherError))
               ;
                RemoveQueryCommand(PjlSendData.Statement.Canceled_or_Error);
            }
        }


        /// <summary>
        /// Sendingatopenと同一コマンドのコマンドのデータを列挙する
        /// </summary>
        /// <returns></returns>
        List<PjlSendData> GetSameCommandToCommandSendingAtOpen()
        {
            // Callers hold LockObject while this enumerates the queue.
            return PjlQueryList.Where(p => IsSameCommandToCommandSendingAtOpen(p)).ToList();
        }

        /// <summary>
        /// Sendingatopenと同一コマンドのコマンドかどうか
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        bool IsSameCommandToCommandSendingAtOpen(PjlSendData command)
        {
            // Only the exact command text is compared; response IDs play no part here.
            return PjlListForSendingAtOpen.Select(p => p.SendPJLCommanString).Contains(command.CommandString.SendPJLCommanString);
        }
        /// <summary>
        /// PjlListの中の指定した状態のクエリを削除する
        /// </summary>
        /// <param name="state"></param>
        void RemoveQueryCommand(PjlSendData.Statement state)
        {
            // A C# lock is re-entrant, so callers that already hold LockObject can call this.
            lock (LockObject)
            {
                // ToList copies the matches first, because removing from a List while enumerating
                // a query over it would throw.
                foreach (var c in PjlQueryList.Where(c => c.State == state).ToList())
                {
                    PjlQueryList.Remove(c);
                }
            }
        }


        #endregion
    }
}
