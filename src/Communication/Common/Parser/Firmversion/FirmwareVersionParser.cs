/*
 * Builds FirmwareInformation from a key=value response, given as one string or as pre-split lines,
 * both parsed by KeyAndValueParser. MODEL, SERIAL and SPEC are required and are looked up without
 * regard to case, while CTYPE defaults to an empty string. Firmware entries come from repeated
 * FIRMID and FIRMVER keys.
 */
using System.Collections.Generic;
using System.Linq;
using FirmwareInformation = Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo.FirmwareInformation;
using FirmwareVersion = Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo.FirmwareVersion;
using KeyAndValueParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.KeyAndValueParser;
using KeyAndValueParserHelper = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.KeyAndValueParserHelper;
using CommandResponceParseException = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.CommandResponceParseException;
namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Firmversion
{
    public class FirmwareVersionParser
    {
        public FirmwareInformation Parse(string data)
        {
            return Parse2FirmwareInformation(new KeyAndValueParser().Parse(data));
        }

        public FirmwareInformation Parse(List<string> data)
        {
            return Parse2FirmwareInformation(new KeyAndValueParser().Parse(data));
        }

        private FirmwareInformation Parse2FirmwareInformation(List<KeyValuePair<string, string>> versionDataList)
        {
            var model = KeyAndValueParserHelper.GetValue(versionDataList, "MODEL");
            var ctype = KeyAndValueParserHelper.GetValue(versionDataList, "CTYPE") ?? "";
            var serial = KeyAndValueParserHelper.GetValue(versionDataList, "SERIAL");
            var spec = KeyAndValueParserHelper.GetValue(versionDataList, "SPEC");

            var list = Parse2FirmVersionList(versionDataList);
            // A missing required key throws CommandResponceParseException carrying this parser's
            // type name; the version list is built first but discarded in that case.
            if (model == null || serial == null || spec == null)
                throw new CommandResponceParseException(GetType());
            return new FirmwareInformation(model, ctype, serial, spec, list);
        }

        private List<FirmwareVersion> Parse2FirmVersionList(List<KeyValuePair<string, string>> list)
        {
            // Ids and versions are collected separately in order of appearance and paired by
            // position, not adjacency: FIRMID=A, FIRMID=B, FIRMVER=1, FIRMVER=2 gives (A,1) and
            // (B,2).
            var idList = list.Where(kv => kv.Key?.ToUpper() == "FIRMID")
                .Select(kv => kv.Value).ToArray();
            var verList = list.Where(kv => kv.Key?.ToUpper() == "FIRMVER")
                .Select(kv => kv.Value).ToArray();
            // Unequal counts give an empty list rather than pairing ids with the wrong versions.
            if (idList.Count() != verList.Count())
            {
                return new List<FirmwareVersion>();
            }

            return idList.Zip(verList, (id, ver) => new FirmwareVersion(id, ver)).ToList();
        }
    }
}
