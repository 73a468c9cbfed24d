// Stand-in for the HttpToUsbBridgeClient library, the client of the local HTTP-over-USB (MFP bridge)
// service. No bridge service can be had here, so the bridge and the devices behind it are described
// by the setting QUERY2_BRIDGE_DEVICES:
//
//     vid:pid=address;vid:pid=address;...      e.g. 04f9:0042=127.0.0.1;04f9:0043=127.0.0.2
//
// * vid and pid are 4 hex digits each (callers pass them lower-case; case is ignored).
// * address is the device's host (optionally host:port) where its MIB values are read.
// * Unset or empty: the bridge is not running (CanConnectToBridge gives ERROR_BRIDGE_NOT_RUNNING).
//   A set value that lists no device (e.g. ";") is a running bridge with no device.
// * A vid:pid not listed gives ERROR_DEVICE_NOT_FOUND.
//
// GetDeviceUrl returns the device URL as "http://" + address (e.g. http://127.0.0.1). The callers
// (HttpOverUSBDevice, FirmVersionPJLCommand.QueryByHttpOverUSB) strip "http://" and pass the rest,
// the bare address, to MibViaHttpClient.GetMibsAsync.
// The setting is read again on every call.

using System;

namespace HttpToUsbBridgeClient
{
    /// <summary>
    /// Bridge client definitions.
    /// </summary>
    public static class BridgeClient
    {
        /// <summary>
        /// Result of a bridge request.
        /// </summary>
        public enum ResultCode
        {
            /// <summary>
            /// Success.
            /// </summary>
            Success,

            /// <summary>
            /// No device with the given vendor and product ID is behind the bridge.
            /// </summary>
            ERROR_DEVICE_NOT_FOUND,

            /// <summary>
            /// The device is busy.
            /// </summary>
            ERROR_BUSY,

            /// <summary>
            /// The device cannot be used.
            /// </summary>
            ERROR_IS_UNUSABLE,

            /// <summary>
            /// The bridge service is not running (QUERY2_BRIDGE_DEVICES is unset).
            /// </summary>
            ERROR_BRIDGE_NOT_RUNNING,
        }
    }

    /// <summary>
    /// Client of the HTTP-over-USB bridge service.
    /// </summary>
    public class BridgeClientWrapper
    {
        /// <summary>
        /// Name of the setting that describes the bridge and its devices.
        /// </summary>
        private const string DevicesSettingName = "QUERY2_BRIDGE_DEVICES";

        /// <summary>
        /// Checks whether the bridge service can be reached.
        /// </summary>
        /// <returns>Success, or ERROR_BRIDGE_NOT_RUNNING when QUERY2_BRIDGE_DEVICES is unset.</returns>
        public BridgeClient.ResultCode CanConnectToBridge()
        {
            return string.IsNullOrEmpty(Environment.GetEnvironmentVariable(DevicesSettingName))
                ? BridgeClient.ResultCode.ERROR_BRIDGE_NOT_RUNNING
                : BridgeClient.ResultCode.Success;
        }

        /// <summary>
        /// Gets the URL through which a USB device behind the bridge is reached.
        /// </summary>
        /// <param name="vid">Vendor ID, 4 hex digits (e.g. "04f9").</param>
        /// <param name="pid">Product ID, 4 hex digits (e.g. "0042").</param>
        /// <param name="serial">Serial number (callers pass ""; not used by this stand-in).</param>
        /// <returns>Success and "http://" + the device's address; otherwise the error code and null.</returns>
        public (BridgeClient.ResultCode resultCode, string url) GetDeviceUrl(string vid, string pid, string serial)
        {
            var setting = Environment.GetEnvironmentVariable(DevicesSettingName);
            if (string.IsNullOrEmpty(setting))
            {
                return (BridgeClient.ResultCode.ERROR_BRIDGE_NOT_RUNNING, null);
            }

            var key = vid + ":" + pid;
            foreach (var device in setting.Split(';'))
            {
                var separator = device.IndexOf('=');
                if (separator < 0)
                {
                    continue;
                }

                if (string.Equals(device.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return (BridgeClient.ResultCode.Success, "http://" + device.Substring(separator + 1).Trim());
                }
            }
            return (BridgeClient.ResultCode.ERROR_DEVICE_NOT_FOUND, null);
        }
    }
}
