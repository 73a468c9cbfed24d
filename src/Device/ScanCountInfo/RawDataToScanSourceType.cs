/*
 * Turns a nullable raw source-type number read from the device into a ScanSourceType. Null, and
 * any number the enum does not define, both become UnKnown, so an unrecognised value never becomes
 * an undefined enum value.
 */
namespace Norvirex.AppDevKit.Query2.Device.ScanCountInfo
{
    public static class RawDataToScanSourceType
    {
        public static ScanSourceType Change(int? sourceType)
        {
            if (sourceType != null) 
            {
                // Check whether the device value can be converted safely.
                if (System.Enum.IsDefined(typeof(ScanSourceType), (int)sourceType))
                {
                    return (ScanSourceType)sourceType;  // Cast
                }
                else
                {
                    return ScanSourceType.UnKnown;
                }
            }
            return ScanSourceType.UnKnown;
        }
    }
}
