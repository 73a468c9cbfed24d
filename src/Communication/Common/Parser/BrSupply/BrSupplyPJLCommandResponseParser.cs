/*
 * Parses a supply query response of key=value lines into a BrSupplyPJLCommandResponse holding the
 * original text, a status read from the STATUS entry and the remaining pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrSupplyPJLCommandResponse = Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL.BrSupplyPJLCommandResponse;
using SupplyPJLResponseStatus = Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL.SupplyPJLResponseStatus;
using KeyAndValueParser = Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common.KeyAndValueParser;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrSupply
{
    public class BrSupplyPJLCommandResponseParser
    {
        public BrSupplyPJLCommandResponse Parse(string response)
        {
            var list = new KeyAndValueParser().Parse(response);

            var status = GetStatus(list);
            var statusIndex = list.FindIndex(kv => IsStatusKey(kv));
            // Only the first STATUS pair is removed, so a repeated STATUS line would stay in the
            // data pairs.
            if (statusIndex != -1) list.RemoveAt(statusIndex);

            return new BrSupplyPJLCommandResponse(response, status, list);
        }
        
        private SupplyPJLResponseStatus GetStatus(List<KeyValuePair<string, string>> list)
        {
            // A missing STATUS gives a default pair with a null Value, which falls to Error like
            // any unrecognised value. Matching ignores case, so "dataend" gives DataEnd.
            switch (list.FirstOrDefault(kv => IsStatusKey(kv)).Value?.ToUpper())
            {
                case "DATACNT": return SupplyPJLResponseStatus.DataCnt;
                case "DATAEND":return SupplyPJLResponseStatus.DataEnd;
                default: return SupplyPJLResponseStatus.Error;
            }
        }

        private bool IsStatusKey(KeyValuePair<string, string> kv)
            => kv.Key.ToUpper() == "STATUS";
    }
}
