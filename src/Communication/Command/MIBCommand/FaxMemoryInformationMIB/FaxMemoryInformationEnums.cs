
/*
 * Lists how received faxes are handled and how full fax memory is. Unknown and unsupported use
 * negative values or zero.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    public enum FaxMemoryReceivedModeType
    {
        Unknown = -2,
        NotSupported = -1,
        Print = 1,
        Storage = 2,
        StorageAndPrint = 3,
        Cache = 4,
        CacheAndPrint = 5, 
    }

    public enum FaxMemoryState
    {
        Unknown = 0,
        Normal = 1,
        NearFull = 2,
        Full = 3,
    }
}
