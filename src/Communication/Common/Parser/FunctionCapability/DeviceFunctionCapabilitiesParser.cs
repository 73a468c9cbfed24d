/*
 * Lists the function capabilities a response marks with the value "1", mapping each key to the
 * DeviceFunctionCapability member whose EnumExtensions string equals it; keys with no matching
 * member are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using DeviceFunctionCapability = Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability.DeviceFunctionCapability;
using EnumExtensions = Norvirex.AppDevKit.Query2.ETC.EnumExtension.EnumExtensions;
using KeyAndValueParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.KeyAndValueParser;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability
{
    public class DeviceFunctionCapabilitiesParser
    {
        private const string SupportedString = "1";
        
        public IEnumerable<DeviceFunctionCapability> Parse(string responseString)
        {
            // The key/value parse runs at once, but the filtering and mapping are deferred and
            // repeat on each enumeration of the result.
            return new KeyAndValueParser().Parse(responseString)
                .Where(kv => kv.Value == SupportedString)
                .Select(kv => ConvertDeviceFunctionCapability(kv.Key))
                .Where(cap => cap.HasValue)
                .Select(cap => cap.Value);
        }

        private DeviceFunctionCapability? ConvertDeviceFunctionCapability(string key)
        {
            // A linear scan with an exact, case-sensitive comparison; the first matching member
            // wins, and null means there was none.
            foreach (var v in System.Enum.GetValues(typeof(DeviceFunctionCapability)))
            {
                if (EnumExtensions.GetString((System.Enum)v) == key)
                    return (DeviceFunctionCapability)v;
            }
            return null;
        }
    }
}
