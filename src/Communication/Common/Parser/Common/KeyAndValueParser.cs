/*
 * Splits text into lines and each line into a key and value at its first '=', dropping lines
 * without one; the helper extensions look values up by key in any case.
 */
using KeyAndValuePairs = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>;
using System;
using System.Collections.Generic;
using System.Linq;

namespace  Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common
{
    public class KeyAndValueParser
    {
        public List<KeyValuePair<string, string>> Parse(string data)
        {
            return Parse(data?.Split('\n').ToList());
        }

        public List<KeyValuePair<string, string>> Parse(List<string> data)
        {
            // Null input gives an empty list; null keys mark lines without '=' or lines that
            // failed to parse.
            return data?.Select(d => ParseToKeyAndValue(d)).Where(kv => kv.Key != null).ToList()
                ?? new KeyAndValuePairs();
        }

        public KeyValuePair<string, string> ParseToKeyAndValue(string lineData)
        {
            try
            {
                var data = lineData.Trim('\n').Trim('\r');
                int index = data.IndexOf("=");
                if (index == -1)
                    return new KeyValuePair<string, string>(null, null);
                
                string key = data.Substring(0, index).Trim();
                // The value is trimmed and stripped of surrounding quotes, so 'A = "x=1"' gives
                // key A and value x=1.
                string value = data.Substring(index + 1).Trim().Trim('"');
                return new KeyValuePair<string, string>(key, value);
            }
            catch (Exception)
            {
                return new KeyValuePair<string, string>(null, null);
            }
        }
    }

    public static class KeyAndValueParserHelper
    {
        public static string GetValue(this List<KeyValuePair<string, string>> self, string key)
            => self.FirstOrDefault(kv => kv.Key?.ToLower() == key.ToLower()).Value;

        public static int? GetValueToInteger(this List<KeyValuePair<string, string>> self, string key)
            => int.TryParse(self.GetValue(key), out int num) ? num : null;
    }
}
