/*
 * Classifies a supply as genuine, non-genuine, recycled genuine or recycled third-party, with 0
 * for unspecified. Colors are numbered 1 to 4, starting from Black.
 */
namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    public enum SupplyGenuineType
    {
        NonSpecified = 0,
        Genuine = 1,
        NonGenuine = 2,
        RecycledGenuine = 3,
        RecycledThirdParty = 4,
    }

    public enum SupplyGenuineColorType
    {
        Black = 1,
        Cyan = 2,
        Magenta = 3,
        Yellow = 4,
    }
}
