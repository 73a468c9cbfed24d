/*
 * Holds a shared size limit, in bytes, for PJL responses.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Common.ETC
{
    public class ConstData
    {
        // byte
        public const int MaxPjlResponseSize_byte = 4096;
    }
}
