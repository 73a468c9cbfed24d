/*
 * Three outcomes for a supply PJL response: DataCnt, DataEnd or Error.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL
{
    public enum SupplyPJLResponseStatus
    {
        DataCnt,
        DataEnd,
        Error,
    }
}
