/*
 * Base for status-information commands, holding the supply configuration that the creator chose
 * from device probes. The constructor stores that configuration and, only when supply querying is
 * supported, precomputes the maintenance command's base string from the same supply list and
 * life-page flag. Subclasses supply QueryAsync and their command strings, and call
 * QuerySuppliesAsync to read supply status. GetLocalStatusMessage defaults to null, which
 * serialization treats as "no message".
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.ModelInfoPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.LifePageCountPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.UStatusOnPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SupplyMethodPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrDevStatusOnPJL;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrInfoMaintenancePJL;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL
{
    public abstract class StatusInformationPJLCommandCommon : IStatusInformationPJLCommand
    {
        /// <summary>
        /// Defaults describe a command that may query supplies but has no supply list, no life-page
        /// display and an unknown supply method.
        /// </summary>
        public StatusInformationPJLCommandCommon(
            bool isSupportedQuerySupplies = true,
            List<SuppliesBaseInformation> orderOfSuppliesList = null,
            bool isEnableDisplyaLifePageCount = false,
            SuppliesMethodType supplyMethodType = SuppliesMethodType.Unknown)
        {
            IsSupportedQuerySupplies = isSupportedQuerySupplies;
            SupplyBaseInformationList = orderOfSuppliesList;
            IsEnableDisplyaLifePageCount = isEnableDisplyaLifePageCount;
            SupplyMethodType = supplyMethodType;

            // Built from the same list and flag that QuerySuppliesAsync uses, so the stored base
            // string matches the command sent later; it is null when supply querying is off.
            this.CommandBaseStringOfNotifyBrMaintenancePJL =
                isSupportedQuerySupplies ?
                new NotifyBrMaintenancePJLCommand(this.SupplyBaseInformationList, this.IsEnableDisplyaLifePageCount).PjlCommandBaseString
                : null;
        }

        public abstract Task<StatusInformation> QueryAsync(
            ICommunicationByPJL communication,
            CancellationToken? token = null);

        public abstract List<PJLCommandBaseString> PjlCommandBaseStrings { get; }

        /// <summary>
        /// Subclasses that carry localized messages override this; CreateSerializableObject and
        /// Create depend on a null result to omit message data.
        /// </summary>
        public virtual ILocalStatusMessage GetLocalStatusMessage()
        {
            return null;
        }

        protected async Task<List<ISupplyStatus>> QuerySuppliesAsync(
            ICommunicationByPJL communication,
            CancellationToken? token = null)
        {
            List<ISupplyStatus> supplies;
            // The branch tests only for a null list, not IsSupportedQuerySupplies; with no list
            // nothing is sent to the device and an empty list is returned.
            if (this.SupplyBaseInformationList != null)
            {
                supplies = await new NotifyBrMaintenancePJLCommand(this.SupplyBaseInformationList, this.IsEnableDisplyaLifePageCount)
                    .QueryAsync(communication, token).ConfigureAwait(false);
            }
            else
            {
                supplies = new List<ISupplyStatus>();
            }

            return supplies;
        }

        public bool IsSupportedQuerySupplies { get; }

        public List<SuppliesBaseInformation> SupplyBaseInformationList { get; }

        protected PJLCommandBaseString CommandBaseStringOfNotifyBrMaintenancePJL { get; }

        public bool IsEnableDisplyaLifePageCount { get; }

        public SuppliesMethodType SupplyMethodType { get; }
    }
}
