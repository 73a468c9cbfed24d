using System;

namespace Norvirex.AppDevKit.Query2.Device.USB
{
    /// <summary>
    /// The HTTP-over-USB bridge cannot be reached or cannot reach the device.
    /// </summary>
    public class HttpOverUSBBridgeException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public HttpOverUSBBridgeException(string message) : base(message)
        {
        }
    }
}
