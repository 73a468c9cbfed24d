/*
 * Converts between the PJL date-time text, which writes the UTC offset without a colon, and
 * DateTimeOffset, using invariant formatting in both directions.
 */
using System;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL
{
    public class DateTimeOffsetParser
    {
        private const string PjlDateTimeOffsetFormat = "yyyyMMddHHmmsszzz";

        public DateTimeOffset ParseToDateTimeOffset(string pjlResponse)
        {
            try
            {
                // Only surrounding double quotes are removed; whitespace is not trimmed, so stray
                // spaces make the exact parse fail.
                var date = pjlResponse.Trim(new[] { '"' });

                // The "zzz" specifier needs a colon in the offset, so one is inserted before the
                // last two characters, turning "+0900" into "+09:00".
                return DateTimeOffset.ParseExact(
                    date.Insert(date.Length - 2, ":"),
                    PjlDateTimeOffsetFormat,
                    System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
            catch
            {
                // Any failure, including null input or a string too short for Insert, is reported
                // as a parse exception for this type.
                throw new CommandResponceParseException(this.GetType());
            }
        }

        public string ParseToStringForPJL(DateTimeOffset date)
        {
            // Formatting with "zzz" writes "-05:00"; removing the colon gives "-0500", the form
            // ParseToDateTimeOffset reads back.
            return date.ToString(PjlDateTimeOffsetFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo).Replace(":", "");
        }
    }
}
