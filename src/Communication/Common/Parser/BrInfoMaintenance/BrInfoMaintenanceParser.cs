/*
 * Entry point that turns a PJL response, one byte array or several byte arrays into supply
 * statuses. Text input is reduced to bytes, all byte input is decoded into a single block list,
 * and three parsers read that same list. Their results are joined in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Rendatix.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public class BrInfoMaintenanceParser
    {
        public List<ISupplyStatus> Parse(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, string responcePJL)
        {
            try
            {
                // Keeps only entries whose key is DATA in any letter case, splits each value on
                // commas and reads each piece as hex. For example, "DATA=05,01,01,2A" becomes
                // bytes 05 01 01 2A.
                var rawDatas = new KeyAndValueParser()
                    .Parse(responcePJL)
                    .Where(kv => kv.Key?.ToUpper() == "DATA")
                    .SelectMany(kv => kv.Value?.Split(','))
                    .Select(v => (byte)Convert.ToInt32(v, 16))
                    .ToArray();
                return this.Parse(orderList, isEnableDisplyaLifePageCount, rawDatas);
            }
            catch (Exception)
            {
                // Any failure during conversion or parsing surfaces as
                // CommandResponceParseException carrying this parser's type.
                throw new CommandResponceParseException(GetType());
            }
        }

        public List<ISupplyStatus> Parse(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, byte[] rawData)
        {
            return this.Parse(orderList, isEnableDisplyaLifePageCount, new List<byte[]>() { rawData });
        }

        public List<ISupplyStatus> Parse(List<SuppliesBaseInformation> orderList, bool isEnableDisplyaLifePageCount, IEnumerable<byte[]> rawDatas)
        {
            // Blocks from all arrays are joined in array order; because lookups return the first
            // match, an earlier array wins when an ID repeats.
            var dataBlocks = rawDatas?.Select(rawData => BrInfoMaintenanceToBlockDataParser.Parse(rawData)).SelectMany(blocks => blocks).ToList();
            // The result lists the order-list supplies first, then the results of the second and
            // third parsers.
            return BrInfoMaintenance1Parser.Parse(orderList, isEnableDisplyaLifePageCount, dataBlocks)
                .Concat(BrInfoMaintenance2Parser.Parse(dataBlocks))
                .Concat(BrInfoMaintenance3Parser.Parse(dataBlocks))
                .ToList();
        }
    }
}
