using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using System.Collections.Generic;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    /// <summary>
    /// A container class to hold device firmware information.
    /// </summary>
    public class SdkDeviceFirmwareInformation
    {
        /// <summary>
        /// model name
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// serial number
        /// </summary>
        public string SerialNumber { get; }

        /// <summary>
        /// firmware version
        /// </summary>
        public List<FirmwareVersion> FirmVersions { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelName">model name</param>
        /// <param name="serialNumber">serial number</param>
        /// <param name="firmVersions">firmware version</param>
        public SdkDeviceFirmwareInformation(string modelName, string serialNumber, List<FirmwareVersion> firmVersions)
        {
            // The firmware list is stored by reference, so later changes to it show through this
            // object.
            ModelName = modelName; SerialNumber = serialNumber; FirmVersions = firmVersions;
        }
    }

    internal static class DeviceFirmwareInformationHelper
    {
        /// <summary>
        /// A null firmInfo throws NullReferenceException because its members are read straight
        /// away.
        /// </summary>
        public static SdkDeviceFirmwareInformation ToDeviceFirmwareInformation(this FirmwareInformation firmInfo)
        {
            return new SdkDeviceFirmwareInformation(
                firmInfo.ModelName,
                firmInfo.SerialNumber,
                firmInfo.FirmVersions
            );
        }
    }
}
