/*
 * USB communication results: zero is success. Positive values are exclusion, failure, resource or
 * parameter errors, and negative values are other, closed, timeout or question errors.
 */
namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF
{
    public enum BrCommunicationResult
    {
        NoError = 0,
        ErrorExcludedByOtherCommunication = 1,
        Error_FailedCommunication = 2,
        ErrorExcludedByForcedClose = 3,
        ErrorOutOfResources = 4,
        ErrorInvalidParam = 5,

        OtherError = -1,
        ErrorClosedState = -2,
        ErrorTimeout = -3,
        Error_Qustion = -4,
    }
}
