/*
 * Stands in as a fax memory information command for devices that lack the feature: every query
 * call fails instead of reading anything.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Command.Common;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other
{
    public class NotSupportedFaxMemoryInformationMibCommand : IFaxMemoryInformationMibCommand, INotSupportedCommand
    {
        /// <summary>
        /// Throws NotSupportedException at once, before any network work and without looking at its
        /// arguments.
        /// </summary>
        public Task<FaxMemoryInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }
    }
}
