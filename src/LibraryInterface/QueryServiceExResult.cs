using System;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// A generic wrapper class for the result of a QueryService-derived method that returns more than just a success/fail status.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class QueryServiceExResult<T>
    {
        /// <summary>
        /// Returns the result of the query.
        /// </summary>
        public QueryState Result { get; }

        /// <summary>
        /// Returns the value stored for the query.
        /// </summary>
        public T Value { get; }

        /// <summary>
        /// エラー情報
        /// </summary>
        public QueryServiceErrorInformation ErrorInformation { get; } = new QueryServiceErrorInformation("", "");

        /// <summary>
        /// QueryServiceExResult constructor
        /// </summary>
        /// <param name="result">Result to save</param>
        /// <param name="value">Value to save</param>
        public QueryServiceExResult(QueryState result, T value)
        {
            // ErrorInformation keeps its default of two empty strings, so it is never null on this
            // path.
            Result = result;
            Value = value;
        }

        /// <summary>
        /// QueryServiceExResult constructor
        /// </summary>
        /// <param name="result">Result to save</param>
        /// <param name="errorInfo">ErrorInformation to save</param>
        public QueryServiceExResult(QueryState result, QueryServiceErrorInformation errorInfo)
        {
            // Value is left at default(T). A null errorInfo replaces the non-null default.
            Result = result;
            ErrorInformation = errorInfo;
        }

        /// <summary>
        /// QueryServiceExResult constructor
        /// </summary>
        /// <param name="result">Result to save</param>
        /// <param name="e">Exception to save ErrorInformation</param>
        public QueryServiceExResult(QueryState result, Exception e)
        {
            // Value is left at default(T).
            Result = result;
            ErrorInformation = new QueryServiceErrorInformation(e);
        }

        /// <summary>
        /// QueryServiceExResult constructor
        /// </summary>
        /// <param name="result">Result to save</param>
        public QueryServiceExResult(QueryState result)
        {
            // Value is default(T) and ErrorInformation keeps its empty default.
            Result = result;
        }

        /// <summary>
        /// QueryServiceExResult constructor
        /// </summary>
        /// <param name="value">Value to save</param>
        public QueryServiceExResult(T value)
        {
            // A value alone always counts as success.
            Result = QueryState.Success;
            Value = value;
        }

    }

    /// <summary>
    /// A simple Error Information container internal to the DLL.
    /// </summary>
    public class QueryServiceErrorInformation
    {
        /// <summary>
        /// QueryServiceErrorInformation constructor
        /// </summary>
        /// <param name="detail">detail content to save</param>
        /// <param name="errorLocation">ErrorLocation content to save</param>
        public QueryServiceErrorInformation(string detail = "", string errorLocation = "")
        {
            // Both properties default to empty strings, not null.
            Detail = detail;
            ErrorLocation = errorLocation;
        }

        /// <summary>
        /// QueryServiceErrorInformation constructor. Retrieves content from the Exception.
        /// </summary>
        /// <param name="e">Exception instance to be registered</param>
        public QueryServiceErrorInformation(Exception e)
        {
            // ErrorLocation holds the full exception type name, for example
            // "System.TimeoutException". A null e throws NullReferenceException.
            Detail = e.Message;
            ErrorLocation = e.GetType().ToString();
        }

        /// <summary>
        /// Returns the service's internal detail (as compared to the external consumer
        /// defined detail</summary>
        public string Detail { get; private set; }
        
        /// <summary>
        /// Returns the service's error location (not internal exception but internal
        /// impentation error location in the source code).
        /// </summary>
        public string ErrorLocation { get; private set; }
    }

    /// <summary>
    /// A generic wrapper class for the result of a method that returns more than
    /// just a success/fail status.
    /// </summary>
    public class QueryServiceResult
    {
        /// <summary>
        /// Returns the result of the query.
        /// </summary>
        public QueryState Result { get; private set; }

        /// <summary>
        /// Returns the service's internal detail (as compared to the external consumer
        /// defined detail)
        /// </summary>
        public string Detail { get; private set; }

        /// <summary>
        /// Returns the service's error location (not internal exception but internal
        /// impentation error location in the source code).
        /// </summary>
        public string ErrorLocation { get; private set; }

        /// <summary>
        /// QueryServiceResult constructor
        /// </summary>
        /// <param name="result">Result content to save</param>
        /// <param name="detail">Detail content to save</param>
        public QueryServiceResult(QueryState result, string detail = "", string errorLocation = null)
        {
            // Detail defaults to an empty string but ErrorLocation defaults to null, so callers
            // must handle both.
            Result = result;
            Detail = detail;
            ErrorLocation = errorLocation;
        }
    }
}
