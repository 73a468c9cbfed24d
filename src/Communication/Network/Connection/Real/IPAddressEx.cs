/*
 * Turns a string into an IPAddress. A literal address is parsed directly, and any string that
 * fails to parse is looked up through DNS. The result is the first address of the lookup, or null
 * when the address list is empty.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real
{
    /// <summary>
    /// IPアドレスに関するユーティリティクラス
    /// </summary>
    public static class IPAddressEx
    {
        /// <summary>
        /// IPアドレス文字列を生IPアドレスに変換する
        /// </summary>
        /// <param name="destination">IPアドレス文字列</param>
        /// <returns>生IPアドレス</returns>
        public static IPAddress ToIPAddress(this string destination)
        {
            try
            {
                return IPAddress.Parse(destination);
            }
            catch (System.Exception)
            {
                // Exceptions from the DNS lookup, such as an unknown host, propagate to the
                // caller. The first address may be IPv4 or IPv6, in whatever order the lookup
                // returned them.
                var hostEntry = System.Net.Dns.GetHostEntry(destination);
                return hostEntry?.AddressList.FirstOrDefault();
            }

        }
    }
}
