/*
 * Turns a nullable raw integer into a StatusType, giving UnKnown when it is null or matches no
 * defined member, so an undefined enum value is never produced.
 */
using StatusType = Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData.StatusType;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common
{
    public class RawDataToStatusType
    {
        public static StatusType Change(int? rawData)
        {
            if (rawData == null)
                return StatusType.UnKnown;
            if (!System.Enum.IsDefined(typeof(StatusType), rawData.Value))
                return StatusType.UnKnown;
            return (StatusType)rawData.Value;
        }
    }
}
