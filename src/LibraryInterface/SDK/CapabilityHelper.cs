/*
 * Maps query parameters onto the capabilities that report them, so a list of requested QueryParam
 * values becomes a list of Capability values; parameters with no counterpart are dropped instead
 * of raising an error.
 */
using System.Collections.Generic;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    internal static class CapabilityHelper
    {
        public static Capability? ToCapability(this QueryParam queryParam)
        {
            switch (queryParam)
            {
                case QueryParam.GetStatus:
                    return Capability.QueryStatus;
                case QueryParam.GetFirmwareInfo:
                    return Capability.QueryFirmwareInfomation;
                default:
                    // Any other parameter yields null, which the sequence overload filters out.
                    return null;
            }
        }

        public static IEnumerable<Capability> ToCapability(this IEnumerable<QueryParam> queryParams)
        {
            return queryParams
                .Select(q => q.ToCapability())
                .Where(c => c.HasValue)
                .Select(c => c.Value);
        }
    }
}
