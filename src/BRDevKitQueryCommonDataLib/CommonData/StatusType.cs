namespace Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData
{
    /// <summary>
    /// The class of a device status. RawDataToStatusType casts the device's own value, so the
    /// numbers are those of hrDeviceStatus: 1 unknown, 2 running, 3 warning, 4 testing, 5 down.
    /// </summary>
    public enum StatusType
    {
        /// <summary>OK and not an error code (the offline report).</summary>
        KIND_OF_StatusType_OK = 0,
        UnKnown = 1,
        Ready = 2,
        Warning = 3,
        System = 4,
        Error = 5,
        Offline = 6,
    }
}
