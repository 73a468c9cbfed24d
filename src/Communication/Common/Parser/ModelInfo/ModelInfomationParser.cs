/*
 * Turns a PJL model-info response into a ModelInfoPJLData. The text is split into key/value pairs,
 * and the ENGINETYPE, DISPCOLOR and COLORTURN values are converted into a device type, a color
 * flag and an ordered list of supply types.
 */
using System.Collections.Generic;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.ModelInfo
{
    /// <summary>
    /// ModelInfoのパルサー
    /// </summary>
    public class ModelInfomationParser
    {
        /// <summary>
        /// ModelInfoのパルサー
        /// </summary>
        /// <param name="responcePJL">PJLのデバイスからの応答</param>
        /// <returns>ModelInfoのパース結果</returns>
        public ModelInfoPJLData Parse(string responcePJL)
        {
            var dataList = new KeyAndValueParser().Parse(responcePJL);
            DeviceType type = ModelInfomationParserHelper.ToDeviceType(KeyAndValueParserHelper.GetValue(dataList, "ENGINETYPE"));
            bool  isColor = ParserUtility.ToBoolean(KeyAndValueParserHelper.GetValue(dataList, "DISPCOLOR"));
            List<SuppliesDetailedType> orderOfConsumables = ModelInfomationParserHelper.ToOrderOfSupplies(KeyAndValueParserHelper.GetValue(dataList, "COLORTURN"));

            // The unparsed response text is stored next to the three converted values.
            return new ModelInfoPJLData(responcePJL, type, isColor, orderOfConsumables);
        }
    }
}
