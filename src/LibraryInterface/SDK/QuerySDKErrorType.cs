/*
 * SDK error kinds: a communication failure, a failure because another application is
 * communicating, or cancellation.
 */
namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    public enum QuerySDKErrorType
    {
        FailedToCommunicate,
        FailedToCommunicateBecauseAnotherApplicationIsCommunicating,
        Canceled,
    }
}
