// Printer stand-in: the PJL side, splitting the received byte stream into commands and answering them
// from the data file's replies.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Norvirex.StandIn
{
    /// <summary>
    /// Answers PJL commands. A reply is "&lt;echo line&gt;\r\n&lt;lines&gt;\r\n\f"; an unknown command
    /// gets "&lt;echo line&gt;\r\n\"?\"\r\n\f"; "@PJL DEFAULT name=value" gets no reply and is kept.
    /// Commands with several pages (BRSUPPLY) return the next page on each request, across
    /// connections, and start over after the last one.
    /// </summary>
    internal class PjlResponder
    {
        /// <summary>
        /// Universal Exit Language, the PJL frame marker.
        /// </summary>
        internal const string UEL = "\u001B%-12345X";

        private static readonly Regex DefaultCommand = new Regex(
            @"^@PJL\s+DEFAULT\s+([A-Za-z0-9_]+)\s*=\s*(.*)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Commands whose reply starts with another line than the command itself (normalized key →
        /// echo line).
        /// </summary>
        private static readonly Dictionary<string, string> EchoLines = new Dictionary<string, string>
        {
            { Normalize("@PJL SET NOTIFYBRDEVSTATUS=ON"), "@PJL INFO BRDEVSTATUS" },
            { Normalize("@PJL SET NOTIFYBRMAINTENANCE = ON"), "@PJL INFO BRMAINTENANCE" },
            { Normalize("@PJL USTATUS DEVICE=ON"), "@PJL USTATUS DEVICE" },
        };

        private readonly Dictionary<string, List<List<string>>> _replies;
        private readonly Dictionary<string, int> _nextPage = new Dictionary<string, int>();
        private readonly Dictionary<string, string> _defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        internal PjlResponder(Dictionary<string, List<List<string>>> replies)
        {
            _replies = replies;
        }

        /// <summary>
        /// The key a command is looked up by: upper case with all white space removed.
        /// </summary>
        internal static string Normalize(string command)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in command)
            {
                if (!char.IsWhiteSpace(c))
                {
                    builder.Append(char.ToUpperInvariant(c));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The value last given by "@PJL DEFAULT name=value", without surrounding quotes, or null.
        /// </summary>
        internal string GetDefault(string name)
        {
            lock (_lock)
            {
                return _defaults.TryGetValue(name, out string value) ? value : null;
            }
        }

        /// <summary>
        /// Takes the complete commands off the front of the received text (one char per byte).
        /// Framed: UEL &lt;command lines&gt; UEL, the CRLF after the closing UEL is dropped as an empty
        /// line. Bare: a line ending in LF (CR is trimmed). Incomplete input stays in the buffer.
        /// </summary>
        internal static List<string> TakeCommands(StringBuilder received)
        {
            List<string> commands = new List<string>();
            while (received.Length > 0)
            {
                string text = received.ToString();
                if (text.StartsWith(UEL, StringComparison.Ordinal))
                {
                    int end = text.IndexOf(UEL, UEL.Length, StringComparison.Ordinal);
                    if (end < 0)
                    {
                        break;
                    }

                    AddLines(commands, text.Substring(UEL.Length, end - UEL.Length));
                    received.Remove(0, end + UEL.Length);
                    continue;
                }

                if (UEL.StartsWith(text, StringComparison.Ordinal))
                {
                    break;
                }

                int lineEnd = text.IndexOf('\n');
                int frameStart = text.IndexOf(UEL, StringComparison.Ordinal);
                if (lineEnd >= 0 && (frameStart < 0 || lineEnd < frameStart))
                {
                    AddLines(commands, text.Substring(0, lineEnd));
                    received.Remove(0, lineEnd + 1);
                }
                else if (frameStart > 0)
                {
                    AddLines(commands, text.Substring(0, frameStart));
                    received.Remove(0, frameStart);
                }
                else
                {
                    break;
                }
            }
            return commands;
        }

        private static void AddLines(List<string> commands, string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string command = line.Trim();
                // A bare "@PJL" line is the PJL no-op.
                if (command.Length > 0 && !command.Equals("@PJL", StringComparison.OrdinalIgnoreCase))
                {
                    commands.Add(command);
                }
            }
        }

        /// <summary>
        /// The reply to one command (UTF-8), or null when the command gets none.
        /// </summary>
        internal byte[] Answer(string command)
        {
            Match setting = DefaultCommand.Match(command);
            if (setting.Success)
            {
                lock (_lock)
                {
                    _defaults[setting.Groups[1].Value] = setting.Groups[2].Value.Trim().Trim('"');
                }
                return null;
            }

            string key = Normalize(command);
            string echo = EchoLines.TryGetValue(key, out string mapped) ? mapped : command;
            List<string> lines;
            lock (_lock)
            {
                if (_replies.TryGetValue(key, out List<List<string>> pages))
                {
                    _nextPage.TryGetValue(key, out int page);
                    lines = pages[page];
                    _nextPage[key] = (page + 1) % pages.Count;
                }
                else
                {
                    lines = new List<string> { "\"?\"" };
                }
            }

            StringBuilder reply = new StringBuilder(echo).Append("\r\n");
            foreach (string line in lines)
            {
                reply.Append(line).Append("\r\n");
            }
            reply.Append('\f');
            return Encoding.UTF8.GetBytes(reply.ToString());
        }
    }
}
