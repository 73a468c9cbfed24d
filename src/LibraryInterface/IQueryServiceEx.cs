using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// The interface of QueryService.
    /// </summary>
    public interface IQueryServiceEx : IDisposable
    {
        /// <summary>
        /// Get target printer's status information.
        /// </summary>
        /// <returns>Status information</returns>
        Task<QueryServiceExResult<string>> QueryDeviceInformationXmlAsync(QueryParam target, CancellationToken? token = null);

        /// <summary>
        /// Lists the QueryParam values this service supports; check a target against it before
        /// calling QueryDeviceInformationXmlAsync.
        /// </summary>
        List<QueryParam> SupportParams { get; }

        /// <summary>
        /// Get QueryCapabilities object.
        /// </summary>
        /// <returns>QueryCapabilities object</returns>
        QueryCapabilities GetQueryCapabilities();
    }
}
