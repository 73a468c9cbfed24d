/*
 * Asks a device over a PJL channel which optional functions it supports, such as time sync, life
 * page count or supply method type.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL
{
    public interface IDeviceFuncCapabilityPJLCommand
    {
        Task<DeviceFunctionCapability[]> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
