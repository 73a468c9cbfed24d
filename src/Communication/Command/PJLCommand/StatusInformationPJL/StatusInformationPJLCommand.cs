/*
 * V2 reads the USTATUS code and looks up its text in a local message table, reporting the type as
 * UnKnown. V3 reads code, text and type from BRDEVSTATUS and passes null for the table. Both query
 * supplies after the status, and only when IsSupportedQuerySupplies is set; otherwise supplies are
 * null. PjlCommandBaseStrings lists the status command each version sends, followed by the base
 * maintenance command when the base provides one.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrDevStatusOnPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.UStatusOnPJL;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL
{
    /// <summary>
    /// Status over PJL for devices without their own status text: the USTATUS code, with the local
    /// message for it. USTATUS carries no status class, so the type is UnKnown.
    /// </summary>
    public class StatusInformationPJLCommandV2 : StatusInformationPJLCommandCommon
    {
        private readonly ILocalStatusMessage _LocalStatusMessage;

        /// <summary>
        /// The last two parameters default, so a V2 can be built with three arguments.
        /// </summary>
        public StatusInformationPJLCommandV2(
            bool isSupportedQuerySupplies,
            List<SuppliesBaseInformation> orderOfSuppliesList,
            ILocalStatusMessage localStatusMessage,
            bool isEnableDisplyaLifePageCount = false,
            SuppliesMethodType supplyMethodType = SuppliesMethodType.Unknown)
            : base(isSupportedQuerySupplies, orderOfSuppliesList, isEnableDisplyaLifePageCount, supplyMethodType)
        {
            _LocalStatusMessage = localStatusMessage;
        }

        /// <summary>
        /// Status is queried before supplies on the same communication, one after the other.
        /// </summary>
        public override async Task<StatusInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            var ustatus = await new UStatusOnPJLCommand().QueryAsync(communication, token).ConfigureAwait(false);
            // Null, not an empty list, when supplies are not queried.
            var supplies = IsSupportedQuerySupplies ? await QuerySuppliesAsync(communication, token).ConfigureAwait(false) : null;
            // The text is looked up from the USTATUS code, so the local message table must be set
            // for V2.
            return new StatusInformation(ustatus.StatusCode, _LocalStatusMessage.GetMessage(ustatus.StatusCode), StatusType.UnKnown, SupplyMethodType, supplies);
        }

        public override List<PJLCommandBaseString> PjlCommandBaseStrings => BaseStrings(new UStatusOnPJLCommand().PjlCommandBaseString);

        /// <summary>
        /// Returns null for a V3 instance.
        /// </summary>
        public override ILocalStatusMessage GetLocalStatusMessage()
        {
            return _LocalStatusMessage;
        }

        /// <summary>
        /// The status command, and the maintenance command when supplies are queried.
        /// </summary>
        protected List<PJLCommandBaseString> BaseStrings(PJLCommandBaseString statusCommand)
        {
            var list = new List<PJLCommandBaseString> { statusCommand };
            // When the base has no maintenance command string, the list holds only the status
            // command, one entry instead of two.
            if (CommandBaseStringOfNotifyBrMaintenancePJL != null)
            {
                list.Add(CommandBaseStringOfNotifyBrMaintenancePJL);
            }
            return list;
        }
    }

    /// <summary>
    /// Status over PJL with the device's own status text and class (BRDEVSTATUS).
    /// </summary>
    public class StatusInformationPJLCommandV3 : StatusInformationPJLCommandV2
    {
        /// <summary>
        /// Unlike V2, every setting must be given. The local message table is passed as null.
        /// </summary>
        public StatusInformationPJLCommandV3(
            bool isSupportedQuerySupplies,
            List<SuppliesBaseInformation> orderOfSuppliesList,
            bool isEnableDisplyaLifePageCount,
            SuppliesMethodType supplyMethodType)
            : base(isSupportedQuerySupplies, orderOfSuppliesList, null, isEnableDisplyaLifePageCount, supplyMethodType)
        {
        }

        /// <summary>
        /// Never touches the local message table, which is why the null passed by the constructor
        /// causes no lookup.
        /// </summary>
        public override async Task<StatusInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            var status = await new BrDevStatusOnPJLCommand().QueryAsync(communication, token).ConfigureAwait(false);
            var supplies = IsSupportedQuerySupplies ? await QuerySuppliesAsync(communication, token).ConfigureAwait(false) : null;
            return new StatusInformation(status.StatusCode, status.StatusMessage, status.StatusType, SupplyMethodType, supplies);
        }

        /// <summary>
        /// Reuses the V2 list builder with the BRDEVSTATUS command in place of USTATUS.
        /// </summary>
        public override List<PJLCommandBaseString> PjlCommandBaseStrings => BaseStrings(new BrDevStatusOnPJLCommand().PjlCommandBaseString);
    }
}
