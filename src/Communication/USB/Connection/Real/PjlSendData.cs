/*
 * Tracks one PJL command queued by UsbCommunicationByPJL: the command, an optional cancellation
 * token, a state and, once known, a result. The communication thread moves the state from Ready to
 * Sended with SetState and finishes it through NotifySuccess or NotifyCancel, which store the
 * result and then raise a flag. Meanwhile the caller awaits QueryResultAsync, which polls that
 * flag until it is set or the timeout passes. This object does not watch the token itself; the
 * owning class checks it and calls NotifyCancel.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real
{
    internal class PjlSendData
    {
        public enum Statement
        {
            /// <summary>
            /// 送信待ち
            /// </summary>
            Ready = 0,

            /// <summary>
            /// 送信済み、応答待ち
            /// </summary>
            Sended = 1,

            /// <summary>
            /// 応答受信済み
            /// </summary>
            Successed = 2,

            /// <summary>
            /// キャンセル、エラー
            /// </summary>
            Canceled_or_Error = 3
        }

        public PjlSendData(PJLCommandBaseString commandString, CancellationToken? token = null)

        {
            CommandString = commandString;
            CancellationToken = token;
        }

        public PJLCommandBaseString CommandString { get; }

        /// <summary>
        /// キャンセルトークン
        /// </summary>
        public CancellationToken? CancellationToken { get; }

        /// <summary>
        /// 状態
        /// </summary>
        public Statement State { get; private set; } = Statement.Ready;

        #region Query

        /// <summary>
        /// PJL応答を待つ
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public async Task<BrCommunicationReceiveResult> QueryResultAsync(TimeSpan timeout)
        {
            // The deadline is measured from the first call, not from when the command was queued
            // or sent.
            var startTime = DateTime.Now;
            while (DateTime.Now - startTime < timeout)
            {
                if (IsReceivedResult)
                {
                    return Result;
                }
                // Polls every 100 ms, so a 30 s timeout means up to about 300 checks, and a result
                // that arrives between polls is seen up to 100 ms late.
                await Task.Delay(100).ConfigureAwait(false);
            }
            // On timeout the tracked state is left unchanged; the ErrorTimeout result is created
            // here and is not stored.
            return new BrCommunicationReceiveResult(BrCommunicationResult.ErrorTimeout);
        }

        #endregion


        #region Notify

        /// <summary>
        /// 状態変更
        /// </summary>
        /// <param name="state"></param>
        public void SetState(Statement state)
        {
            State = state;
        }

        /// <summary>
        /// 応答受信済みにする
        /// </summary>
        /// <param name="result"></param>
        public void NotifySuccess(BrCommunicationReceiveResult result)
        {
            NotifyResult(Statement.Successed, result);
        }


        /// <summary>
        /// 応答受信済みにする（結果はNoError）
        /// </summary>
        public void NotifySuccess()
        {
            // Used for commands that expect no reply; the stored result is NoError with empty
            // text.
            NotifySuccess(new BrCommunicationReceiveResult(BrCommunicationResult.NoError));
        }

        /// <summary>
        /// キャンセル、エラーにする
        /// </summary>
        /// <param name="result"></param>
        public void NotifyCancel(BrCommunicationResult result)
        {
            // Only the status is kept; the received text and bytes stay empty.
            NotifyResult(Statement.Canceled_or_Error, new BrCommunicationReceiveResult(result));
        }


        private void NotifyResult(Statement state, BrCommunicationReceiveResult result)
        {
            // Result is set before the flag is raised, so a poll that sees the flag reads the
            // stored result.
            SetState(state);
            Result = result;
            IsReceivedResult = true;
        }

        #endregion

        #region 共通処理

        BrCommunicationReceiveResult Result { get; set; }

        bool IsReceivedResult { get; set; } = false;
        #endregion
    }
}
