namespace Norvirex.AppDevKit.Query2.Device.ScanCountInfo
{
    /// <summary>
    /// Scan count information for the device.
    /// </summary>
	public class ScanCountInformation
	{
        public int ScanCount { get; }

        /// <summary>
        /// Scan source type.
        /// </summary>
        public ScanSourceType SourceType { get; }

        public ScanCountInformation(ScanSourceType sourceType, int scanCount)
        {
            ScanCount = scanCount;
            SourceType = sourceType;
        }

        /// <summary>
        /// Accepts the raw, possibly missing value read from the device and maps it through
        /// RawDataToScanSourceType.
        /// </summary>
        public ScanCountInformation(int? sourceType, int scanCount)
        {
            ScanCount  = scanCount;
            SourceType = RawDataToScanSourceType.Change (sourceType);
        }
	}
}
