/*
 * Defines the single exception type the SDK surface throws, carrying an error category alongside
 * the message. The helper maps arbitrary exceptions onto it.
 */
using System;

using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    public class QuerySdkServiceException : System.Exception
    {
        public QuerySDKErrorType    ErrorType { get; }

        public QuerySdkServiceException(QuerySDKErrorType type, string errorMessage) : base(errorMessage)
        {
            ErrorType = type;
        }
        public QuerySdkServiceException(QuerySDKErrorType type, System.Exception e) : base(e.Message, e)
        {
            ErrorType = type;
        }

        public QuerySdkServiceException(QuerySDKErrorType type, System.Exception e, string errorMessage) : base(errorMessage, e)
        {
            ErrorType = type;
        }
    }

    internal static class QuerySdkServiceExceptionHelper
    {
        /// <summary>
        /// The order of checks matters. An existing SDK exception is returned unchanged, so nested
        /// factories such as the printer-name path calling the IP path do not wrap twice. Next come
        /// PJL exclusion errors, then cancellation. Everything else, including PJL errors with
        /// other results, becomes FailedToCommunicate.
        /// </summary>
        public static QuerySdkServiceException ToQuerySdkServiceException(this Exception self)
        {
            if (self is QuerySdkServiceException) return self   as QuerySdkServiceException;
            if (self is PJLCommandException)
            {
                var ex  = self as PJLCommandException;

                if (ex.Result == BrCommunicationResult.ErrorExcludedByOtherCommunication
                ||  ex.Result == BrCommunicationResult.ErrorExcludedByForcedClose)
                    return new QuerySdkServiceException(QuerySDKErrorType.FailedToCommunicateBecauseAnotherApplicationIsCommunicating, ex);
            }

            if (self is OperationCanceledException) return new QuerySdkServiceException(QuerySDKErrorType.Canceled, self);

            return new QuerySdkServiceException(QuerySDKErrorType.FailedToCommunicate, self);
        }

    }
}
