// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the SNMP
// client over UDP port 161.
using System;
using System.Net;
using System.Net.Sockets;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// Sends SNMP requests over UDP to port 161 of one device.
    /// </summary>
    public class BrNetworkSnmpClient : BrSnmpClient, IDisposable
    {
        /// <summary>
        /// SNMP agent port.
        /// </summary>
        private const int PORT_SNMP = 161;

        private Socket _socket;

        /// <summary>
        /// Opens a UDP socket towards the device.
        /// </summary>
        /// <param name="ip">IPv4 or IPv6 address literal</param>
        /// <returns>false when the address is not a literal or the socket cannot be opened</returns>
        public bool Connect(string ip)
        {
            Close();
            if (!IPAddress.TryParse(ip, out IPAddress address))
            {
                return false;
            }

            try
            {
                _socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                _socket.Connect(new IPEndPoint(address, PORT_SNMP));
                return true;
            }
            catch (SocketException)
            {
                Close();
                return false;
            }
        }

        /// <summary>
        /// Sends a Get request and waits for the reply.
        /// </summary>
        public override BrSnmpResult RequestGet(BrSnmpRequest request, int timeout, int tryCount)
        {
            return Request(request, timeout, tryCount);
        }

        /// <summary>
        /// Sends a Set request and waits for the reply.
        /// </summary>
        /// <param name="request">the request</param>
        /// <param name="timeout">wait per try, in milliseconds</param>
        /// <param name="tryCount">number of tries (at least one is made)</param>
        public BrSnmpResult RequestSet(BrSnmpRequest request, int timeout, int tryCount)
        {
            return Request(request, timeout, tryCount);
        }

        /// <summary>
        /// Closes the socket.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            _socket?.Dispose();
            _socket = null;
        }

        /// <summary>
        /// Sends the request up to tryCount times and returns the first reply that carries its
        /// request-id; replies to other ids are skipped.
        /// </summary>
        private BrSnmpResult Request(BrSnmpRequest request, int timeout, int tryCount)
        {
            if (_socket == null)
            {
                throw new InvalidOperationException("Connect has not succeeded.");
            }

            byte[] datagram = request.CreatePacket().ReadPacket();
            byte[] buffer = new byte[65535];
            for (int attempt = 0; attempt < Math.Max(tryCount, 1); attempt++)
            {
                try
                {
                    _socket.Send(datagram);
                    DateTime deadline = DateTime.UtcNow.AddMilliseconds(Math.Max(timeout, 1));
                    while (true)
                    {
                        int remaining = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                        if (remaining <= 0)
                        {
                            break;
                        }

                        _socket.ReceiveTimeout = remaining;
                        int length = _socket.Receive(buffer);
                        BrSnmpPacket response = new BrSnmpPacket(buffer.AsSpan(0, length).ToArray());
                        if (response.IsValidPacket() && response.GetRequestId() == request.RequestId)
                        {
                            return CreateResult(response, request);
                        }
                    }
                }
                catch (SocketException)
                {
                    // Timed out, or the port was unreachable: try again.
                }
            }

            return new BrSnmpResult { State = BrSnmpResult.SnmpState.NoResponse };
        }
    }
}
