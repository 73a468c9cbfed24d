/*
 * Wraps an IP address, reporting loopback and internetwork status and its text form.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF
{
    public interface IBrIPAddress
    {
        bool IsLoopback();
        bool IsInternetwork();
        string GetIPAddressString();
    }
}
