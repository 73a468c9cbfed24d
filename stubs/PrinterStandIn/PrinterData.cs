// Printer stand-in: reads the data file that says what the stand-in printer answers (format at the top
// of printer.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Norvirex.Common.DeviceControl;

namespace Norvirex.StandIn
{
    /// <summary>
    /// The SNMP values and PJL replies of one stand-in printer, read from a data file.
    /// </summary>
    internal class PrinterData
    {
        /// <summary>
        /// SNMP value of each OID.
        /// </summary>
        internal Dictionary<BrMIB, BrAsn1Node> Oids { get; } = new Dictionary<BrMIB, BrAsn1Node>();

        /// <summary>
        /// PJL reply pages of each command, keyed by PjlResponder.Normalize(command). A command
        /// without "page" lines has one page.
        /// </summary>
        internal Dictionary<string, List<List<string>>> Pjl { get; } = new Dictionary<string, List<List<string>>>();

        /// <summary>
        /// Reads the data file (UTF-8).
        /// </summary>
        internal static PrinterData Load(string path)
        {
            PrinterData data = new PrinterData();
            List<List<string>> pages = null;
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (pages != null)
                {
                    // Inside a pjl block: reply lines up to the next blank line.
                    if (line.Trim().Length == 0)
                    {
                        pages = null;
                    }
                    else if (line.Trim() == "page")
                    {
                        pages.Add(new List<string>());
                    }
                    else if (!line.StartsWith("#", StringComparison.Ordinal))
                    {
                        pages[pages.Count - 1].Add(line);
                    }
                    continue;
                }

                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                if (line.StartsWith("pjl ", StringComparison.Ordinal))
                {
                    pages = new List<List<string>> { new List<string>() };
                    data.Pjl[PjlResponder.Normalize(line.Substring(4))] = pages;
                }
                else if (line.StartsWith("oid ", StringComparison.Ordinal))
                {
                    ReadOid(data, line, i + 1);
                }
                else
                {
                    throw new FormatException($"{path} line {i + 1}: expected 'oid', 'pjl', a comment or a blank line.");
                }
            }
            return data;
        }

        /// <summary>
        /// Reads "oid &lt;dotted&gt; int|str|hex &lt;value&gt;".
        /// </summary>
        private static void ReadOid(PrinterData data, string line, int lineNumber)
        {
            string[] parts = line.Split(' ', 4);
            if (parts.Length < 3)
            {
                throw new FormatException($"line {lineNumber}: expected 'oid <dotted> int|str|hex <value>'.");
            }

            string value = parts.Length == 4 ? parts[3] : string.Empty;
            BrAsn1Node node;
            switch (parts[2])
            {
                case "int":
                    node = new BrAsn1Integer(int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture));
                    break;
                case "str":
                    node = new BrAsn1OctetString(Unescape(value), BrCharacterSet.fromUTF8);
                    break;
                case "hex":
                    node = new BrAsn1OctetString(Convert.FromHexString(value.Replace(" ", string.Empty)));
                    break;
                default:
                    throw new FormatException($"line {lineNumber}: unknown value type '{parts[2]}'.");
            }
            data.Oids[new BrMIB(parts[1])] = node;
        }

        /// <summary>
        /// Turns \n, \r and \\ into a line feed, a carriage return and a backslash.
        /// </summary>
        private static string Unescape(string text)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[i + 1];
                    if (next == 'n' || next == 'r' || next == '\\')
                    {
                        builder.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : '\\');
                        i++;
                        continue;
                    }
                }
                builder.Append(text[i]);
            }
            return builder.ToString();
        }
    }
}
