using System.Collections.Generic;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Device.StatusInfo
{
    /// <summary>
    /// Status information collected for the device.
    /// </summary>
	public class StatusInformation
	{
        /// <summary>
        /// Offline status code.
        /// </summary>
        public static int OFFLINE_StatusCode;

        public int StatusCode { get; }

		public string StatusMessage { get; }

        // Status classification (for example, error, caution/alert, etc.) matching the legacy status model.
        public StatusType StatusType { get; }

        /// <summary>
        /// How supplies/status were collected (Unknown if not identified).
        /// </summary>
        public SuppliesMethodType MethodType { get; }

        /// <summary>
        /// Supply statuses.
        /// </summary>
        public List<ISupplyStatus> Supplies { get; }

        public StatusInformation(
			int statusCode,
			string statusMessage,
            StatusType statusType,
            SuppliesMethodType methodType = SuppliesMethodType.Unknown,
            List<ISupplyStatus> supplies = null
        )
        {
            StatusCode = statusCode;
			StatusMessage = statusMessage;
            StatusType = statusType;
            MethodType = methodType;
            // A null supplies argument becomes an empty list, so callers can iterate Supplies
            // without a null check.
            Supplies = supplies ?? new List<ISupplyStatus>();
        }

        /// <summary>
        /// Builds an offline status with OFFLINE_StatusCode and an OK type, so an offline device is
        /// not reported as an error.
        /// </summary>
        public static StatusInformation CreateOfflineStatus (string statusMessage)
		{
			return new StatusInformation(
				OFFLINE_StatusCode,
				statusMessage,
                StatusType.KIND_OF_StatusType_OK                 // "OK & NOT an ErrorCode"
            );
		}
	}

}
