/*
 * Plain holders for a firmware query result: model name, CType, serial number, spec, and a list of
 * firmware ID and version pairs. Everything is fixed at construction except DeviceType.
 */
using System.Collections.Generic;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo
{
    public class FirmwareInformation
    {
        public string ModelName { get; }
        public string CType { get; }
        public string SerialNumber { get; }
        public string Spec { get; }
        public List<FirmwareVersion> FirmVersions { get; }
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public object DeviceType { get; set; }

        public FirmwareInformation(string modelName, string cType, string serialNumber, string spec, List<FirmwareVersion> firmVersions)
        {
            ModelName = modelName;
            CType = cType;
            SerialNumber = serialNumber;
            Spec = spec;
            FirmVersions = firmVersions;
        }
    }

    public class FirmwareVersion
    {
        public string FirmID { get; }
        public string Version { get; }

        public FirmwareVersion(string firmID, string firmVersion)
        {
            FirmID = firmID;
            Version = firmVersion;
        }
    }

}
