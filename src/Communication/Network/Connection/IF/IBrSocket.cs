/*
 * Disposable socket that connects by host name or address plus a port, sends a byte buffer, and
 * receives with a given buffer size.
 */
using System;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF
{
    public interface IBrSocket : IDisposable
    {
        void Connect(string hostName, int port);

        void Connect(IBrIPAddress destination, int port);

        int Send(byte[] buffer);

        byte[] Receive(int buffersize);

        void Close();

        void SetTimeout(int milisec);
    }
}
