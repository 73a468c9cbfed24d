/*
 * Creates the socket and TCP client abstractions for network queries, exposes a connection
 * timeout, and supplies an address through GetMyBrIPAddress.
 */
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using System;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network
{
    public interface IBrNetworkClientFactory
    {
        TimeSpan ConnectionTimeout { get; }

        IBrSocket CreateSocket();

        IBrTcpClient CreateTcpClient();

        IBrIPAddress GetMyBrIPAddress();
    }
}
