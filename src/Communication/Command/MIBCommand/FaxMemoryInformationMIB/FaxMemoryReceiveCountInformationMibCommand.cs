/*
 * Collects five fax memory values from the device with separate SNMP reads and turns them into a
 * FaxMemoryReceiveCountInformation. The reads run strictly in order and stop at the first one
 * without a value. That case returns the not-supported result of zero counts and Unknown state, so
 * any values already read are discarded. Only when all five arrive does
 * FaxMemoryReceiveCountInformationCreater derive the memory state from them.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// Fax Memory 수신 정보 command
    /// </summary>
    public class FaxMemoryReceiveCountInformationMibCommand
    {
        /// <summary>
        /// Fax 메모리 수신 정보를 조회하는 Command
        /// </summary>
        /// <param name="factory">Snmp Client 팩토리</param>
        /// <param name="ipAddress">장치 Ip 주소</param>
        /// <param name="token"></param>
        /// <returns>Fax 메모리 수신 정보를 반환한다</returns>
        public async Task<FaxMemoryReceiveCountInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            ///  Fax 장치의 최대 수신 가능 갯수를 조회한다
            var oidFaxMaxMemoryCount = new OID_FaxMaxMemoryCount();
            var maxFaxCountResult = await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxMaxMemoryCount,
                    token)
                .ConfigureAwait(false);

            // The maximum count is read first, so a device that lacks it costs a single request
            // before the query gives up.
            if (!maxFaxCountResult.HasValue)
            {
                return FaxMemoryReceiveCountInformation.CreateNotSupport();
            }

            ///  Fax 장치의 현재 수신 갯수를 조회한다
            var oidFaxMemoryReceiveCount = new OID_FaxMemoryReceiveCount();
            // The current count is read second; together with the maximum it decides whether
            // memory is near full.
            var currentFaxCountMibResult = await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxMemoryReceiveCount,
                    token)
                .ConfigureAwait(false);
            if (!currentFaxCountMibResult.HasValue)
            {
                return FaxMemoryReceiveCountInformation.CreateNotSupport();
            }

            ///  Fax 장치의 미개봉 수신 팩스 갯수를 조회한다
            var oidFaxNewMemoryReceiveCount = new OID_FaxNewMemoryReceiveCount();
            var newFaxCountResult = await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxNewMemoryReceiveCount,
                    token)
                .ConfigureAwait(false);
            if (!newFaxCountResult.HasValue)
            {
                return FaxMemoryReceiveCountInformation.CreateNotSupport();
            }

            ///  Fax 장치의 Full로 인식할 갯수를 조회한다
            var oidFaxMemoryReceiveNearFullCount = new OID_FaxMemoryReceiveNearFullCount();
            var nearFaxFullCountResult = await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxMemoryReceiveNearFullCount,
                    token)
                .ConfigureAwait(false);
            // A missing near-full threshold also voids the counts, even though only the state
            // depends on it.
            if (!nearFaxFullCountResult.HasValue)
            {
                return FaxMemoryReceiveCountInformation.CreateNotSupport();
            }

            ///  Fax 장치의 메모리 Full 여부를 조회한다
            var oidFaxMemoryReceiveMemoryFull = new OID_FaxMemoryReceiveMemoryFull();
            var isFull = await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxMemoryReceiveMemoryFull,
                    token)
                .ConfigureAwait(false);
            // The full flag is required too; without it, the counts already read are dropped
            // rather than returned without a state.
            if (!isFull.HasValue)
            {
                return FaxMemoryReceiveCountInformation.CreateNotSupport();
            }

            
            
            // The state is chosen here. A set full flag gives Full regardless of counts.
            // Otherwise, free slots (max minus current) at or below the threshold give NearFull,
            // and anything else gives Normal. For example, max 100, current 95 and threshold 10
            // leave 5 free, so NearFull; current 80 leaves 20 free, so Normal. The new-receive
            // count plays no part in the state.
            return new FaxMemoryReceiveCountInformationCreater().Create(
                currentCount: currentFaxCountMibResult.Value,
                maxCount: maxFaxCountResult.Value,
                newReceiveCount: newFaxCountResult.Value,
                nearFaxFullCount: nearFaxFullCountResult.Value,
                isFull: isFull.Value);
        }
    }
}
