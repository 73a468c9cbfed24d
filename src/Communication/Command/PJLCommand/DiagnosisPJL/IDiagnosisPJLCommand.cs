/*
 * Contract for reading diagnosis data from a device over a PJL channel, with optional
 * cancellation.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DiagnosisPJL
{
    public interface IDiagnosisPJLCommand
    {
        Task<DiagnosisData> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
