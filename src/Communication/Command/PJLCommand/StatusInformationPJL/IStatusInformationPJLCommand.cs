/*
 * Contract for querying status over a PJL channel. It exposes the PJL base strings it uses and the
 * local status message object.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL
{
    public interface IStatusInformationPJLCommand
    {
        Task<StatusInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null);

        List<PJLCommandBaseString> PjlCommandBaseStrings { get; }

        /// <summary>
        /// These properties describe supply handling: whether supplies can be queried at all,
        /// whether life page counts may be displayed, the supply method type, and the base
        /// information for each supply.
        /// </summary>
        bool IsSupportedQuerySupplies { get; }

        bool IsEnableDisplyaLifePageCount { get; }

        SuppliesMethodType SupplyMethodType{ get; }

        List<SuppliesBaseInformation> SupplyBaseInformationList { get; }

        ILocalStatusMessage GetLocalStatusMessage();
    }
}
