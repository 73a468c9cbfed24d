/*
 * Immutable description of a discovered device handed to SDK callers, and the input to
 * QuerySdkService.CreateQuerySdkServiceAsync, which uses its Category and ConnectionInfo to choose
 * how to connect. Its enums use fixed numeric values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation
{
    public class QuerySdkDeviceInformation
    {
        public  enum DeviceCategory
        {
            Inkjet              = 0,
            LaserOrLED          = 1,
            DocumentScanner     = 2,
        }
        public  enum SupportFunction
        {
            Print   = 0,
            Scan    = 1,
        }

        public string                               ModelName           { get; }
        public string                               SerialNumber        { get; }
        public ConnectionInformation                ConnectionInfo      { get; }
        public IEnumerable<SupportFunction>         SupportedFunctions  { get; }
        public DeviceCategory                       Category              { get; }

        public QuerySdkDeviceInformation(
            string modelName,
            string serialNumber,
            ConnectionInformation connectionInfo,
            IEnumerable<SupportFunction> supportedFunctions,
            DeviceCategory category
            )
        {
            ModelName = modelName;
            SerialNumber = serialNumber;
            ConnectionInfo = connectionInfo;
            // Copies the sequence into a list so a lazy query is run once and later changes to its
            // source are not seen; a null sequence makes ToList throw ArgumentNullException.
            SupportedFunctions = supportedFunctions.ToList();
            Category = category;
        }
    }
}
