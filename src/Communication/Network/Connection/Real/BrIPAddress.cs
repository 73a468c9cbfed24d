/*
 * Wraps an IPAddress behind IBrIPAddress. Instances come only from Create, which parses a literal
 * or resolves a host name, and which returns null instead of a wrapper when no address results.
 * Every instance therefore holds a non-null address.
 */
using System.Net;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real
{
    /// <summary>
    /// 生IPアドレスのラッピングクラス
    /// </summary>
    public class BrIPAddress : IBrIPAddress
    {
        /// <summary>
        /// Goes through ToIPAddress: a literal address is parsed, anything else is looked up
        /// through DNS and the first address is used.
        /// </summary>
        public static BrIPAddress Create(string destination)
        {
            return Create(destination.ToIPAddress());
        }

        public static BrIPAddress Create(IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                // Null, not an empty wrapper, signals that there is no address, so callers must
                // check the result.
                return null;
            }

            return new BrIPAddress(ipAddress);
        }

        /// <summary>
        /// 生IPアドレス
        /// </summary>
        private IPAddress _IPAddress { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ipAddress">生IPアドレス</param>
        private BrIPAddress(IPAddress ipAddress)
        {
            _IPAddress = ipAddress;
        }

        /// <summary>
        /// IPアドレスの取得
        /// </summary>
        /// <returns>IPアドレス文字列</returns>
        public string GetIPAddressString()
        {
            return _IPAddress?.ToString();
        }

        /// <summary>
        /// IPアドレス文字列に変換して返す
        /// </summary>
        /// <returns>IPアドレス文字列</returns>
        public override string ToString()
        {
            return GetIPAddressString();
        }
        /// <summary>
        /// IPv4かどうか
        /// </summary>
        /// <returns>IPv4の場合は真</returns>
        public bool IsInternetwork()
        {
            // True only for IPv4 addresses; IPv6 addresses give false.
            return _IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
        }
        /// <summary>
        /// ローカル・ループバックIPであるかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsLoopback()
        {
            // IPAddress.IsLoopback is true for the IPv4 127.x.x.x range and for IPv6 ::1.
            return IPAddress.IsLoopback(_IPAddress);
        }
    }
}
