/*
 * The two SDK capabilities: querying status and querying firmware information.
 */
namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    public enum Capability
    {
        QueryStatus,
        QueryFirmwareInfomation,
    }
}
