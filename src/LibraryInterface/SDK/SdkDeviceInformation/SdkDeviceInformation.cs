namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation
{
    /// <summary>
    /// Inkjet is 0, so an unset category reads as Inkjet.
    /// </summary>
    public enum DeviceCategory
    {
        Inkjet,
        LaserOrLED,
        DocumentScanner,
    }

    /// <summary>
    /// USB is 0, so an unset connection type reads as USB.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// The device has been found the port type is USB.
        /// </summary>
        USB,

        /// <summary>
        /// The device has been found the port type is NET. The host that has the IPv4 address had replied to the current host.
        /// </summary>
        IPv4Network 
    }
}
