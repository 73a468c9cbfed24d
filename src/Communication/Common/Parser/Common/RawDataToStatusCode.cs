/*
 * Turns a nullable raw status code into an int, using -1 when it is null.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common
{
    public class RawDataToStatusCode
    {
        public static int Change(int? rawStatusCode)
        {
            if (rawStatusCode == null)
                return -1;
            return rawStatusCode.Value;
        }
    }
}
