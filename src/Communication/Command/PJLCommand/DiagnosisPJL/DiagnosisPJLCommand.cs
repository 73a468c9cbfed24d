/*
 * Builds diagnosis data from two PJL queries: first the full multi-page supply list, then the
 * firmware information. Because the supply query runs first, a failed supply result throws
 * CommandResponceParseException and the firmware query is never sent. The supply raw text and
 * pairs are passed on unchanged, alongside the serial number, model name, spec and the first
 * firmware version.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.FirmVersionPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DiagnosisPJL
{
    public class DiagnosisPJLCommand : IDiagnosisPJLCommand
    {
        /// <summary>
        /// A null argument is replaced with the real PJL command class, so callers may supply
        /// either, both or neither.
        /// </summary>
        public DiagnosisPJLCommand(IFirmVersionPJLCommand firmVersionCommand = null, IBrAllSupplyPJLCommand supplyPJLCommand = null)
        {
            FirmVersionCommand = firmVersionCommand ?? new FirmVersionPJLCommand();
            SupplyPJLCommand = supplyPJLCommand ?? new BrAllSupplyPJLCommand();
        }

        public async Task<DiagnosisData> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            var supplyInfo = await SupplyPJLCommand.QueryAsync(communication, token).ConfigureAwait(false);
            if (!supplyInfo.IsSuccessed)
            {
                throw new CommandResponceParseException($"Failed to parse SupplyPJLCommand");
            }

            var firmInfo = await FirmVersionCommand.QueryAsync(communication, token).ConfigureAwait(false);
            // Only the first listed firmware version is kept, and an empty list gives "".
            var firmware = firmInfo.FirmVersions.Count > 0 ? firmInfo.FirmVersions[0].Version : "";
            return new DiagnosisData(
                firmInfo.SerialNumber,
                firmInfo.ModelName,
                firmware,
                firmInfo.Spec,
                supplyInfo.RawResponseData,
                supplyInfo.List);
        }

        private IFirmVersionPJLCommand FirmVersionCommand { get; }

        private IBrAllSupplyPJLCommand SupplyPJLCommand { get; }
    }
}
