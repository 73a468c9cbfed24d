/*
 * Parses a PJL device response down to its CODE value. The text is split into key/value pairs,
 * CODE is read as an integer, and the result is packaged with the raw response in a
 * UStatusInformation. Any failure surfaces as CommandResponceParseException.
 */
using System;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Status.UStatus
{
    /// <summary>
    /// UStatusのパルサー
    /// </summary>
    public class UStatusParser
    {
        /// <summary>
        /// UStatusのパルサー
        /// </summary>
        /// <param name="responcePJL">PJLのデバイスからの応答</param>
        public UStatusInformation Parse(string responcePJL)
        {
            // Every exception in this block is replaced by a CommandResponceParseException
            // carrying this parser's type, and the original exception is dropped.
            try
            {
                var keyAndValue = new KeyAndValueParser().Parse(responcePJL);
                var statusCode = KeyAndValueParserHelper.GetValueToInteger(keyAndValue, "CODE");

                // The two-argument constructor is used, so StatusMessage is null in every result
                // from this parser.
                return new UStatusInformation(statusCode.Value, responcePJL);
            }
            catch (System.Exception)
            {
                throw new CommandResponceParseException(this.GetType());
            }
        }
    }

    /// <summary>
    /// UStatus情報クラス
    /// </summary>
    public class UStatusInformation
    {
        /// <summary>
        /// ステータスコード
        /// </summary>
        public int StatusCode { get; }
        /// <summary>
        /// ステータステキスト
        /// </summary>
        public string StatusMessage { get; }
        /// <summary>
        /// Raw情報
        /// </summary>
        public string RawPjlResponce { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="rawPjlResponce">PJLのデバイスからの応答</param>
        public UStatusInformation(int statusCode, string rawPjlResponce)
        {
            // StatusMessage is left null by this constructor.
            StatusCode = statusCode;
            RawPjlResponce = rawPjlResponce;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="statusMessage">ステータステキスト</param>
        /// <param name="rawPjlResponce">PJLのデバイスからの応答</param>
        public UStatusInformation(int statusCode, string statusMessage, string rawPjlResponce) : this(statusCode, rawPjlResponce)
        {
            // The code and raw response are set first through the two-argument constructor, then
            // the message is added.
            StatusMessage = statusMessage;
        }
    }
}
