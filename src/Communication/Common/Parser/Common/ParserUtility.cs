/*
 * Holds a string-to-bool extension that is true only for "true" in any case, and the exception
 * parsers throw, whose message can be the parser's type name.
 */
using System;
namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common
{
    public static class ParserUtility
    {
        public static bool ToBoolean(this string self) => (self.ToLower() == "true");

        
    }

    public class CommandResponceParseException : Exception
    {
        public CommandResponceParseException(Type classOfParser) : base(classOfParser.ToString()) { }
        public CommandResponceParseException(string message):base(message) { }
    }
}
