/*
 * Reads firmware information either over a PJL channel or by HTTP over USB. In the USB case the
 * device is picked by its vendor and product IDs.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.FirmVersionPJL
{
    public interface IFirmVersionPJLCommand
    {
        Task<FirmwareInformation> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null);

        Task<FirmwareInformation> QueryByHttpOverUSB(int venderID, int productID, CancellationToken? token = null);
    }
}
