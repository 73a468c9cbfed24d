// Stand-in for the outside settings-interface library (namespace Norvirex.Connection.Network): the
// connection settings (device node name, user name, password) of the device's settings interface.
namespace Norvirex.Connection.Network
{
    /// <summary>
    /// Connection settings of a device's settings interface.
    /// </summary>
    public interface IBrSerioControlConfig
    {
        /// <summary>
        /// Sets the device's address.
        /// </summary>
        void setNodeName(string nodeName);

        /// <summary>
        /// Sets the user name.
        /// </summary>
        void setUsername(string username);

        /// <summary>
        /// Sets the password.
        /// </summary>
        void setPassword(string password);

        /// <summary>
        /// The device's address as set.
        /// </summary>
        string getNodeName();
    }

    /// <summary>
    /// Holder of the settings-interface connection settings.
    /// </summary>
    public static class BrSerioControlImpl
    {
        /// <summary>
        /// Connection settings of a device's settings interface.
        /// </summary>
        public class Config : IBrSerioControlConfig
        {
            private string _nodeName;

            /// <summary>
            /// Sets the device's address.
            /// </summary>
            public void setNodeName(string nodeName)
            {
                _nodeName = nodeName;
            }

            /// <summary>
            /// Sets the user name (not used; the stand-in's SNMP path has no sign-in).
            /// </summary>
            public void setUsername(string username)
            {
            }

            /// <summary>
            /// Sets the password (not used; the stand-in's SNMP path has no sign-in).
            /// </summary>
            public void setPassword(string password)
            {
            }

            /// <summary>
            /// The device's address as set.
            /// </summary>
            public string getNodeName()
            {
                return _nodeName;
            }
        }
    }
}
