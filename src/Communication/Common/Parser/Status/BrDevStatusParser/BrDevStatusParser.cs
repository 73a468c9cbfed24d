/*
 * Parses a device status response into a BrDevStatusInformation. CODE, DEVICESTATUS and LANG are
 * read from the key/value form of the text. The display message is cut out of the raw bytes and
 * decoded with the character set named by CHARASET. Any failure in Parse is reported as
 * CommandResponceParseException. The IEnumerable extensions find a byte pattern inside a sequence
 * for that message search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Status.BrDevStatusParser
{
    /// <summary>
    /// BrDevStatusのパルサー
    /// </summary>
    public class BrDevStatusParser
    {
        /// <summary>
        /// BrDevStatusのパルサー
        /// </summary>
        /// <param name="responcePJL">PJLのデバイスからの応答</param>
        /// <param name="responcePJLRawData">PJLのデバイスからの応答(生)</param>
        /// <returns>BrDevStatusのパース結果</returns>
        public BrDevStatusInformation Parse(string responcePJL, Byte[] responcePJLRawData)
        {
            // Every exception raised in this block is replaced by a CommandResponceParseException
            // built from this parser's type, so the original exception and its message are not
            // passed on.
            try
            {
                var dataList = new KeyAndValueParser().Parse(responcePJL);
                var statusCode = KeyAndValueParserHelper.GetValueToInteger(dataList, "CODE");
                var type = RawDataToStatusType.Change(KeyAndValueParserHelper.GetValueToInteger(dataList, "DEVICESTATUS").Value);
                // A missing LANG becomes an empty string rather than null.
                var lang = KeyAndValueParserHelper.GetValue(dataList, "LANG") ?? "";

                // The message is taken from the raw bytes, not from the decoded string, because it
                // is decoded below with the device's own character set.
                var statusMessage = GetStatusMessage(dataList, responcePJLRawData);

                return new BrDevStatusInformation(statusCode.Value, statusMessage, lang, type, responcePJL);
            }
            catch (System.Exception)
            {
                throw new CommandResponceParseException(this.GetType());
            }
        }

        /// <summary>
        /// BrDevStatusメッセージの取得
        /// </summary>
        /// <param name="dataList">PJLのデバイスからの応答のキーと値の一覧</param>
        /// <param name="responcePJLRawData">PJLのデバイスからの応答(生)</param>
        /// <returns>ステータスメッセージ</returns>
        private string GetStatusMessage(List<KeyValuePair<string, string>> dataList, byte[] responcePJLRawData)
        {
            // The integer CHARASET value is turned into the character set that decodes the message
            // bytes at the end.
            var charset = Norvirex.AppDevKit.Query2.Communication.Command.Common.Message.DeviceCharsetHelper.Change(KeyAndValueParserHelper.GetValueToInteger(dataList, "CHARASET").Value);
            var displayStart = "DISPLAY=\"";
            // This searches for the ASCII bytes of DISPLAY=" and gets the index of the first
            // match, or -1 if there is none.
            var indexDisplay = responcePJLRawData.IndexOf(Encoding.ASCII.GetBytes(displayStart));
            // Without a DISPLAY key there is no message.
            if (indexDisplay == -1)
            {
                return "";
            }
            // This skips past the key and its opening quote, so the sequence starts at the first
            // message byte. For example, if the key starts at byte 40, the 9-byte prefix is
            // skipped and the message starts at byte 49.
            var responceSubDisplay = responcePJLRawData.Skip(indexDisplay).Skip(displayStart.Count());
            // A closing quote followed by CR LF is looked for first, then a quote followed by LF
            // alone. If neither is found, the index is -1, and Take(-1) yields an empty sequence,
            // which gives an empty message.
            var messageEndIndex = (responceSubDisplay.IndexOf(Encoding.ASCII.GetBytes("\"\r\n")) != -1) ? responceSubDisplay.IndexOf(Encoding.ASCII.GetBytes("\"\r\n")) : responceSubDisplay.IndexOf(Encoding.ASCII.GetBytes("\"\n"));
            var displayStatusMessage = responceSubDisplay.Take(messageEndIndex);

            // StringConverter decodes the message bytes with the device character set.
            return new StringConverter().ConvertToString(displayStatusMessage.ToArray(), charset);
        }
    }

    /// <summary>
    /// BrDevStatus情報クラス
    /// </summary>
    public class BrDevStatusInformation
    {
        /// <summary>
        /// ステータスコード
        /// </summary>
        public int StatusCode { get; }
        /// <summary>
        /// ステータスメッセージ
        /// </summary>
        public string StatusMessage { get; }
        /// <summary>
        /// ステータスメッセージの言語
        /// </summary>
        public string StatusMessageLanguage { get; }
        /// <summary>
        /// ステータスタイプ
        /// </summary>
        public StatusType StatusType { get; }
        /// <summary>
        /// PJLのデバイスからの応答
        /// </summary>
        public string RawPjlResponce { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="statusMessage">ステータスメッセージ</param>
        /// <param name="lang">ステータスメッセージの言語</param>
        /// <param name="type">ステータスタイプ</param>
        /// <param name="pjlResponce">PJLのデバイスからの応答</param>
        public BrDevStatusInformation(int statusCode, string statusMessage, string lang, StatusType type, string pjlResponce)
        {
            // The getter-only properties are set once here and cannot change afterwards.
            StatusCode = statusCode;
            StatusMessage = statusMessage;
            StatusMessageLanguage = lang;
            StatusType = type;
            RawPjlResponce = pjlResponce;
        }
    }

    /// <summary>
    /// IEnumerable拡張クラス
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Yields, in order, every start index where the next target.Count elements equal target,
        /// including overlapping ones. For example, source {1,1,1} with target {1,1} gives 0 and 1.
        /// A null or empty target gives no indices. Each candidate re-enumerates source through
        /// Skip and Take, so the cost grows with source length times pattern length.
        /// </summary>
        public static IEnumerable<int> IndicesOf<T>(this IEnumerable<T> source, IList<T> target)
        {
            if (target == null || target.Count == 0)
            {
                return System.Linq.Enumerable.Empty<int>();
            }

            return source
                .Select((x, i) => new { index = i, value = source.Skip(i).Take(target.Count) })
                .Where(x => x.value.SequenceEqual(target))
                .Select(x => x.index);
        }

        public static int IndexOf<T>(this IEnumerable<T> source, IList<T> target)
        {
            // Because the sequence is lazy, enumeration stops at the first match, and -1 is
            // returned when there is none or when target is empty.
            return source.IndicesOf(target).DefaultIfEmpty(-1).First();
        }
    }
}
