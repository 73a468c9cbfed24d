// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the character
// set used to turn OCTET STRING values into text and back.
using System.Text;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// A character set, numbered with its IANA MIBenum value (the numbers a printer reports in
    /// prtLocalizationCharacterSet), so a reported integer can be cast to it.
    /// </summary>
    public enum BrCharacterSet
    {
        /// <summary>
        /// Shift_JIS (MIBenum 17).
        /// </summary>
        Japanese = 17,

        /// <summary>
        /// UTF-8 (MIBenum 106).
        /// </summary>
        fromUTF8 = 106,
    }

    /// <summary>
    /// Finds the .NET encoding for a BrCharacterSet value, including values cast from a device
    /// integer that have no member name.
    /// </summary>
    internal static class BrCharacterSetEncoding
    {
        static BrCharacterSetEncoding()
        {
            // Shift_JIS and the ISO-8859 sets other than Latin-1 come from the code-pages provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// The encoding for the character set. A number with no known encoding gives UTF-8.
        /// </summary>
        internal static Encoding Get(BrCharacterSet charSet)
        {
            switch ((int)charSet)
            {
                case 3:
                    return Encoding.ASCII;
                case 4:
                    return Encoding.Latin1;
                case 5:
                    return Encoding.GetEncoding("iso-8859-2");
                case 8:
                    return Encoding.GetEncoding("iso-8859-5");
                case 12:
                    return Encoding.GetEncoding("iso-8859-9");
                case (int)BrCharacterSet.Japanese:
                    return Encoding.GetEncoding("shift_jis");
                default:
                    return Encoding.UTF8;
            }
        }
    }
}
