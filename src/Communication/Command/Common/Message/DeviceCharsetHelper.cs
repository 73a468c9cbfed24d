/*
 * Converts a raw device charset number, held as a nullable int, into the DeviceCharset enum and
 * then into a .NET Encoding for decoding text. Change turns unrecognized numbers into Unknown, and
 * ToEncoding then maps Unknown to null.
 */
using System;
using System.Text;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.Common.Message
{
    public static class DeviceCharsetHelper
    {
        /// <summary>
        /// Null and any number that is not a declared DeviceCharset member both give Unknown, so
        /// the cast at the end only ever sees defined values.
        /// </summary>
        public static DeviceCharset Change(int? deviceCharset)
        {
            if(deviceCharset == null)
            {
                return DeviceCharset.Unknown;
            }
            if(Enum.IsDefined(typeof(DeviceCharset), deviceCharset.Value) == false)
            {
                return DeviceCharset.Unknown;
            }
            return (DeviceCharset)deviceCharset.Value;
        }

        /// <summary>
        /// Unknown and every member not listed below fall to the default case and return null, so
        /// callers must check for null before decoding with the result.
        /// </summary>
        public static Encoding ToEncoding(this DeviceCharset self)
        {
            switch(self)
            {
                case DeviceCharset.CHARASET_SHIFTJIS:
                    return Encoding.GetEncoding("Shift_JIS");
                case DeviceCharset.CHARASET_ISO88592:
                    return Encoding.GetEncoding("ISO-8859-2");
                case DeviceCharset.CHARASET_ISO88595:
                    return Encoding.GetEncoding("ISO-8859-5");
                case DeviceCharset.CHARASET_ISO88599:
                    return Encoding.GetEncoding("ISO-8859-9");
                case DeviceCharset.CHARASET_UTF8:
                case DeviceCharset.CODEPAGE_ROMAN8:
                    return Encoding.UTF8;
                default:
                    return null;
            }
        }
    }
}
