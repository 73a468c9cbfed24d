/*
 * Ink or toner remaining amount. For example, (40) means 40 out of the default maximum of 100.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    [DataContract]
    public class InkTonnerRemainInformation : SupplyStatusCommon
    {
        public InkTonnerRemainInformation(int currentNum, int maxNum = 100)
            : base(maxNum, currentNum)
        {
        }
    }
}
