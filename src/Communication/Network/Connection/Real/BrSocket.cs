using System.Net;
using System.Net.Sockets;
using System.Linq;

using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real
{
    /// <summary>
    /// ソケット系のラッピングクラス
    /// </summary>
    public class BrSocket : IBrSocket
    {
        /// <summary>
        /// ソケットクラス
        /// </summary>
        private Socket _Socket { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BrSocket()
        {
            // A dual-mode UDP socket where the system has IPv6, so IPv4 and IPv6 destinations can
            // both be connected.
            _Socket = new System.Net.Sockets.Socket(
                System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
        }

        /// <summary>
        /// コネクト
        /// </summary>
        /// <param name="hostName">接続するデバイスのホスト名・ IPアドレス文字列</param>
        /// <param name="port">接続するポート</param>
        public void Connect(string hostName, int port)
        {
            // A literal address is parsed; a host name is resolved through DNS.
            IPEndPoint endPoint = new IPEndPoint(hostName.ToIPAddress(), port);

            // For UDP this only fixes the default peer and filters incoming datagrams. No packet
            // is exchanged, so an unreachable device is not noticed here.
            _Socket.Connect(endPoint);
        }

        /// <summary>
        /// コネクト
        /// </summary>
        /// <param name="destination">接続するデバイスのIP</param>
        /// <param name="port">接続するポート</param>
        public void Connect(IBrIPAddress destination, int port)
        {
            Connect(destination.GetIPAddressString(), port);
        }

        /// <summary>
        /// 送信関数
        /// </summary>
        /// <param name="buffer">送信データ</param>
        /// <returns>送信した長さ</returns>
        public int Send(byte[] buffer)
        {
            return _Socket.Send(buffer);
        }

        /// <summary>
        /// 受信関数
        /// </summary>
        /// <param name="bufferSize">受信バッファのサイズ</param>
        /// <returns>受信したデータ</returns>
        public byte[] Receive(int bufferSize)
        {
            byte[] buffer = new byte[bufferSize];
            // A datagram longer than bufferSize is cut off and raises SocketException. Take trims
            // the result to the bytes actually received.
            int recvLength = _Socket.Receive(buffer, bufferSize, SocketFlags.None);
            return buffer.Take(recvLength).ToArray();
        }

        /// <summary>
        /// クローズ
        /// </summary>
        public void Close()
        {
            _Socket.Close();
        }

        /// <summary>
        /// 送受信のタイムアウト時間を設定するメソッド。
        /// </summary>
        /// <param name="milisec">タイムアウト時間（ミリ秒）</param>
        public void SetTimeout(int milisec)
        {

            // Zero means no timeout. Once a timeout is set, a blocked Receive throws
            // SocketException when it expires.
            _Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, milisec);
            _Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, milisec);
        }

        /// <summary>
        /// IDisposable実装
        /// </summary>
        public void Dispose()
        {
            _Socket.Dispose();
        }
    }
}
