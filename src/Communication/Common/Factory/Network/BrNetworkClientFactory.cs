/*
 * Builds the network objects the query layer uses, each carrying one connection timeout fixed when
 * the factory is made. The timeout is the caller's value or three seconds, and every TCP client
 * created afterwards gets it. The local address lookups use DNS on this machine's host name.
 */
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network
{
    public class BrNetworkClientFactory : IBrNetworkClientFactory
    {
        /**
         * Property
         */
        private TimeSpan DefaultConnectionTimeout { get; } = TimeSpan.FromSeconds(3);

        /**
         * Constructor
         */
        public BrNetworkClientFactory(TimeSpan? connectionTimeout = null)
        {
            // Passing null, or omitting the argument, selects the three-second default.
            this.ConnectionTimeout = connectionTimeout ?? DefaultConnectionTimeout;
        }

        /**
         * Method
         */
        public TimeSpan ConnectionTimeout { get; }


        public IBrIPAddress GetMyBrIPAddress()
        {
            return BrIPAddress.Create(this.GetMyIPAddress());
        }

        public IPAddress GetMyIPAddress()
        {
            // Takes the first IPv4 address in the order DNS returns them; First throws
            // InvalidOperationException when the host has none.
            return Dns
                .GetHostAddresses(Dns.GetHostName())
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                .First();
        }
        public IBrSocket CreateSocket()
        {
            return new BrSocket();
        }

        /// <summary>
        /// Each call returns a new client carrying ConnectionTimeout.
        /// </summary>
        public IBrTcpClient CreateTcpClient()
        {
            return new BrTcpClient(this.ConnectionTimeout, true);
        }
    }

}
