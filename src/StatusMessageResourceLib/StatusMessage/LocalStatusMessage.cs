using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;

namespace Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage
{
    /// <summary>
    /// Turns a status code into the text shown for it, per device type and culture.
    /// </summary>
    public interface ILocalStatusMessage
    {
        /// <summary>
        /// The device type whose messages are used.
        /// </summary>
        DeviceType DeviceType { get; }

        /// <summary>
        /// The culture of the messages; null means the current UI culture.
        /// </summary>
        CultureInfo Culture { get; }

        /// <summary>
        /// Returns the text for a status code.
        /// </summary>
        string GetMessage(int statusCode);
    }

    /// <summary>
    /// The local status messages from the message table that ships with the library
    /// (StatusMessages.txt).
    /// </summary>
    public class LocalStatusMessage : ILocalStatusMessage
    {
        private const string DefaultLanguage = "en";
        private const string AnyCode = "*";

        private static readonly List<string[]> _Table = ReadTable();

        /// <summary>
        /// Creates the messages of a device type in a culture.
        /// </summary>
        public LocalStatusMessage(DeviceType deviceType, CultureInfo culture)
        {
            DeviceType = deviceType;
            Culture = culture;
        }

        /// <inheritdoc/>
        public DeviceType DeviceType { get; }

        /// <inheritdoc/>
        public CultureInfo Culture { get; }

        /// <inheritdoc/>
        public string GetMessage(int statusCode)
        {
            var kind = DeviceType == DeviceType.ScannerDevice ? "Scanner" : "Printer";
            var language = (Culture ?? CultureInfo.CurrentUICulture).TwoLetterISOLanguageName;
            return Find(kind, statusCode.ToString(), language)
                ?? Find(kind, statusCode.ToString(), DefaultLanguage)
                ?? Find(kind, AnyCode, language)
                ?? Find(kind, AnyCode, DefaultLanguage);
        }

        private static string Find(string kind, string code, string language)
        {
            var line = _Table.FirstOrDefault(l => l[0] == kind && l[1] == code && l[2] == language)
                ?? _Table.FirstOrDefault(l => l[0] == "All" && l[1] == code && l[2] == language);
            return line?[3];
        }

        private static List<string[]> ReadTable()
        {
            var assembly = typeof(LocalStatusMessage).Assembly;
            var name = assembly.GetManifestResourceNames().First(n => n.EndsWith("StatusMessages.txt"));
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
            {
                return reader.ReadToEnd()
                    .Split('\n')
                    .Select(l => l.TrimEnd('\r'))
                    .Where(l => l.Length > 0 && !l.StartsWith("#"))
                    .Select(l => l.Split(new[] { '|' }, 4))
                    .ToList();
            }
        }
    }
}
