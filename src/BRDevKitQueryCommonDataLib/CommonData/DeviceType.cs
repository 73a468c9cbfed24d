namespace Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData
{
    /// <summary>
    /// The kind of a device. The PJL model information (ink/laser/cobla/unknown), the MIB engine
    /// type (…Device) and the status-message tables name the same kinds differently; names of one
    /// kind carry one value.
    /// </summary>
    public enum DeviceType
    {
        Illegal = -1,
        UnknownDevice = 0,
        unknown = UnknownDevice,
        PrintLedDevice = 1,
        laser = PrintLedDevice,
        PrintInkjetDevice = 2,
        ink = PrintInkjetDevice,
        cobla = 3,
        ScannerDevice = 4,
        SCANNER = ScannerDevice,
        DocumentScanner = ScannerDevice,
        OtherDevice = 5,
        Printer = 6,
        All = 7,
    }
}
