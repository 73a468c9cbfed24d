/*
 * Maps a numeric code, given as int? or as text, to the SuppliesMethodType member with that
 * underlying value, and falls back to Unknown when no member matches.
 */
using System;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.SupplyMethod
{
    /// <summary>
    /// SuppliesMethodTypeのパーサ
    /// </summary>
    public class SuppliesMethodTypeParser
    {
        /// <summary>
        /// SuppliesMethodTypeのパーサ
        /// </summary>
        /// <param name="response">対象データ</param>
        /// <returns></returns>
        public SuppliesMethodType Parse(int? response)
        {
            // Each member's underlying int is compared with response. A null response equals no
            // member, so null gives Unknown.
            foreach (SuppliesMethodType type in Enum.GetValues(typeof(SuppliesMethodType)))
            {
                if ((int)type == response)
                {
                    return type;
                }
            }
            return SuppliesMethodType.Unknown;
        }
        /// <summary>
        /// SuppliesMethodTypeのパーサ
        /// </summary>
        /// <param name="response">対象データ</param>
        /// <returns></returns>
        public SuppliesMethodType Parse(string response)
        {
            // Text that is not a whole number, such as null, an empty string or "3.0", gives
            // Unknown. Text like "3" goes to the int overload.
            if (int.TryParse(response, out int res))
            {
                return Parse(res);
            }
            return SuppliesMethodType.Unknown;
        }
    }
}
