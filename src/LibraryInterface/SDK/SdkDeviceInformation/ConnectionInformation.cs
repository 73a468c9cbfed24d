/*
 * Holds how a discovered device is reached, either an IPv4 address with node name or a USB vendor
 * and product ID, plus helpers that format the IDs for WinUSB lookup.
 */
namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation
{
    public class ConnectionInformation
    {
        public ConnectionType Interface { get; }
        public string IPAddress { get; }
        public string NodeName { get; }
        public int VendorID { get; }
        public int ProductID { get; }

        public ConnectionInformation(string ipAddress, string nodeName)
        {
            Interface   = ConnectionType.IPv4Network;
            IPAddress   = ipAddress;
            NodeName    = nodeName;
        }
        /// <summary>
        /// The USB form leaves IPAddress and NodeName null, and the network form leaves both IDs at
        /// 0.
        /// </summary>
        public ConnectionInformation(int vendorID, int productID)
        {
            Interface   = ConnectionType.USB;
            VendorID    = vendorID;
            ProductID   = productID;
        }
    }
    internal static class ConnectionInformationHelper
    {
        #region PublicMethods
        public static  string    GetVendorIDString(this ConnectionInformation self)  
        {
            return  "VID_" + ToHexString(self.VendorID);
        }
        public static  string    GetProductIDString(this ConnectionInformation self) 
        {
            return  "PID_" + ToHexString(self.ProductID);
        }
        #endregion

        #region PirvateMethods
        private static string ToHexString(this int num)
        {
            // Lowercase hex padded to at least four digits: 255 gives "00ff" and 4660 gives
            // "1234"; a wider value such as 0x12345 keeps all five digits.
            return string.Format("{0:x4}", num);
        }
        #endregion
    }
}
