/*
 * Carries the outcome of one receive: a status plus the decoded text and the raw bytes. Text and
 * bytes default to an empty string and an empty array, so the status-only constructor never leaves
 * them null.
 */
namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF
{
    /// <summary>
    /// 通信応答時応答文字列などを戻すクラス
    /// </summary>
    public class BrCommunicationReceiveResult
    {
        /// <summary>
        /// 受信結果
        /// </summary>
        public BrCommunicationResult Result { get; }

        public string ReceivedData { get; } = "";

        public byte[] ReceivedRawData { get; } = new byte[] { };
        public BrCommunicationReceiveResult(BrCommunicationResult result)
        {
            Result = result;
        }


        /// <summary>
        /// A text-only result is always marked NoError and keeps the empty raw-byte array.
        /// </summary>
        public BrCommunicationReceiveResult(string receivedData)
        {
            Result = BrCommunicationResult.NoError;
            ReceivedData = receivedData;
        }

        /// <summary>
        /// Used by the receiver to return the decoded text and the bytes it came from together.
        /// </summary>
        public BrCommunicationReceiveResult(BrCommunicationResult result ,string receivedData, byte[] receivedRawData)
        {
            Result = result;
            ReceivedData = receivedData;
            ReceivedRawData = receivedRawData;
        }
    }
}
