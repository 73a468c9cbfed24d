
/*
 * Describes an OS port by name, type (USB, network or other) and destination. Network destinations
 * are an IP address or a node name.
 */
namespace Norvirex.AppDevKit.Query2.ETC.OS.Win.Port
{
    public enum PortType
    {
        USB = 0,
        NET = 1,
        ETC = 2,
    };

    public enum NetworkPortDestinationType
    {
        IPAddress,
        NodeName,
    };

    public interface IPort
    {
        string Name { get; }
        PortType Type { get; }
        string Destination { get; }
    }
}
