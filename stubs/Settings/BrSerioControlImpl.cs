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
            private string _username;
            private string _password;

            /// <summary>
            /// Sets the device's address.
            /// </summary>
            public void setNodeName(string nodeName)
            {
                _nodeName = nodeName;
            }

            /// <summary>
            /// Sets the user name (kept; the stand-in's SNMP path does not use it).
            /// </summary>
            public void setUsername(string username)
            {
                _username = username;
            }

            /// <summary>
            /// Sets the password (kept; the stand-in's SNMP path does not use it).
            /// </summary>
            public void setPassword(string password)
            {
                _password = password;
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
