using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// Constant values which can be specified to  parameter of QueryDeviceInformationXml().
    /// This enum type is used for the lines of data that can be acquired from printer.
    /// Before implementing these APIs, please refer to the QueryToolDeviceSdk SDK Programing Guide.
    /// </summary>
    public enum QueryParam
    {
        /// <summary>
        /// Data to be acquired is Device status information.
        /// </summary>
        GetStatus,

        /// <summary>
        /// Data to be acquired is Firmware information.
        /// </summary>
        GetFirmwareInfo,

        /// <summary>
        /// Data to be acquired is ScanCount.
        /// </summary>
        GetScanCount,

        /// <summary>
        /// Data to be acquired is Fax memory status.
        /// </summary>
        GetFaxMemoryInfo,

        /// <summary>
        /// Data to be acquired is Lock status of secure function.
        /// </summary>
        GetSecureFunctionLockInfo, 
    }    
}
