/*
 * Scan count sources: ADF simplex, flatbed, ADF duplex and their total, with -1 for unknown.
 */
namespace Norvirex.AppDevKit.Query2.Device.ScanCountInfo
{
    public enum ScanSourceType
    {
        UnKnown = -1,
        ADF_Simplex = 1,
        FlatBed = 2,
        ADF_Duplex = 3,
        Total = 4,
    }
}
