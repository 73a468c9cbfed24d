using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norvirex.AppDevKit.Query2.Communication.Command.Common.Message
{
    /// <summary>
    /// ConvertToString decodes CODEPAGE_ROMAN8 with the local table and passes every other value to
    /// DeviceCharsetHelper.ToEncoding.
    /// </summary>
    public enum DeviceCharset
    {
        CODEPAGE_ROMAN8 = 2004,
        CHARASET_ISO88592 = 5,
        CHARASET_ISO88599 = 12,
        CHARASET_ISO88595 = 8,
        CHARASET_SHIFTJIS = 17,
        CHARASET_UTF8 = 106,
        Unknown = -1,
    }

    public class StringConverter
    {
        /// <summary>
        /// Shift_JIS, ISO-8859-x and code page 1252 come from the code-pages provider, which .NET
        /// only offers once it is registered; every device text is decoded here, so it is
        /// registered here.
        /// </summary>
        static StringConverter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Indexed by byte minus 0xA0. It must keep exactly 96 entries so every byte from 0xA0 to
        /// 0xFF has a slot; a shorter table throws IndexOutOfRangeException. The entries are
        /// Windows-1252 byte codes.
        /// </summary>
        private static byte[] tblRoman8 { get; } = new byte[]
            {
                /* ascii <//>  -> ASCII     hex  */
      0x20, 0xc0, 0xc2, 0xc8, 0xca,  /*20 => À     C0 */  /*21 => Â     C2 */  /*22 => È     C8 */  /*23 => Ê     CA */
      0xcb, 0xce, 0xcf, 0xb4,  /*24 => Ë     CB */  /*25 => Î     CE */  /*26 => Ï     CF */  /*27 => ´     B4 */
      0x60, 0x88, 0xa8, 0x98,  /*28 => `     60 */  /*29 => ˆ     88 */  /*2a => ¨     A8 */  /*2b => ˜     98 */
      0xd9, 0xdb, 0xa3, 0xaf,  /*2c => Ù     D9 */  /*2d => Û     DB */  /*2e => £     A3 */  /*2f => ¯     AF */
      0xdd, 0xfd, 0xb0, 0xc7,  /*30 => Ý     DD */  /*31 => ý     FD */  /*32 => °     B0 */  /*33 => Ç     C7 */
      0xe7, 0xd1, 0xf1, 0xa1,  /*34 => ç     E7 */  /*35 => Ñ     D1 */  /*36 => ñ     F1 */  /*37 => ¡     A1 */
      0xbf, 0xa4, 0xa3, 0xa5,  /*38 => ¿     BF */  /*39 => ¤     A4 */  /*3a => £     A3 */  /*3b => ¥     A5 */
      0xa7, 0x83, 0xa2, 0xe2,  /*3c => §     A7 */  /*3d => ƒ     83 */  /*3e => ¢     A2 */  /*3f => â     E2 */
      0xea, 0xf4, 0xfb, 0xe1,  /*40 => ê     EA */  /*41 => ô     F4 */  /*42 => û     FB */  /*43 => á     E1 */
      0xe9, 0xf3, 0xfa, 0xe0,  /*44 => é     E9 */  /*45 => ó     F3 */  /*46 => ú     FA */  /*47 => à     E0 */
      0xe8, 0xf2, 0xf9, 0xe4,  /*48 => è     E8 */  /*49 => ò     F2 */  /*4a => ù     F9 */  /*4b => ä     E4 */
      0xeb, 0xf6, 0xfc, 0xc5,  /*4c => ë     EB */  /*4d => ö     F6 */  /*4e => ü     FC */  /*4f => Å     C5 */
      0xee, 0xd8, 0xc6, 0xe5,  /*50 => î     EE */  /*51 => Ø     D8 */  /*52 => Æ     C6 */  /*53 => å     E5 */
      0xed, 0xf8, 0xe6, 0xc4,  /*54 => í     ED */  /*55 => ø     F8 */  /*56 => æ     E6 */  /*57 => Ä     C4 */
      0xec, 0xd6, 0xdc, 0xc9,  /*58 => ì     EC */  /*59 => Ö     D6 */  /*5a => Ü     DC */  /*5b => É     C9 */
      0xef, 0xdf, 0xd4, 0xc1,  /*5c => ï     EF */  /*5d => ß     DF */  /*5e => Ô     D4 */  /*5f => Á     C1 */
      0xc3, 0xe3, 0xd0, 0xf0,  /*60 => Ã     C3 */  /*61 => ã     E3 */  /*62 => Ð     D0 */  /*63 => ð     F0 */
      0xcd, 0xcc, 0xd3, 0xd2,  /*64 => Í     CD */  /*65 => Ì     CC */  /*66 => Ó     D3 */  /*67 => Ò     D2 */
      0xd5, 0xf5, 0x8a, 0x9a,  /*68 => Õ     D5 */  /*69 => õ     F5 */  /*6a => Š     8A */  /*6b => š     9A */
      0xda, 0x9f, 0xff, 0xde,  /*6c => Ú     DA */  /*6d => Ÿ     9F */  /*6e => ÿ     FF */  /*6f => Þ     DE */
      0xfe, 0xb7, 0xb5, 0xb6,  /*70 => þ     FE */  /*71 => ·     B7 */  /*72 => µ     B5 */  /*73 => ¶     B6 */
      0xbe, 0x96, 0xbc, 0xbd,  /*74 => ¾     BE */  /*75 => –     96 */  /*76 => ¼     BC */  /*77 => ½     BD */
      0xaa, 0xba, 0xab, 0x95,  /*78 => ª     AA */  /*79 => º     BA */  /*7a => «     AB */  /*7b => •     95 */
      0xbb, 0xb1, 0x20         /*7c => »     BB */  /*7d => ±     B1 */
      };

        /// <summary>
        /// Remaps each byte and then decodes as code page 1252. An empty array gives an empty
        /// string, and a null array throws ArgumentNullException from Select.
        /// </summary>
        public string ConvertFromRoman8(byte[] data)
        {
            // Print can return the byte codes which is overflowing from the range of European language characters.
            // Windows doesn't have codepage conversion table of Roman 8 and we need to encode it by itself.
            var bytes = data.Select<byte, byte>(b =>
            {
                // Bytes 0x00 to 0x1F become a space, so line breaks and other control bytes never
                // reach the result.
                if (b <= 0x1f)
                {
                    // 00-1F will be considered as control character
                    return 0x20;
                }
                // Bytes 0x20 to 0x9F pass through unchanged; from 0xA0 up the byte selects a table
                // entry, e.g. 0xA3 reads entry 3.
                return (b >= 0xa0) ? tblRoman8[(b - 0xa0)] : b;
            }).ToArray();
            // The table holds 1252 codes, so this decode must stay on code page 1252.
            return Encoding.GetEncoding(1252).GetString(bytes, 0, bytes.Count());
        }

        /// <summary>
        /// On the non-Roman8 path the sequence is enumerated twice (ToArray and Count), so pass a
        /// materialized collection. A charset that ToEncoding does not list is decoded as UTF-8.
        /// </summary>
        public string ConvertToString(IEnumerable<byte> data, DeviceCharset charset)
        {
            if (charset == DeviceCharset.CODEPAGE_ROMAN8)
            {
                return ConvertFromRoman8(data.ToArray());
            }
            else
            {
                return (DeviceCharsetHelper.ToEncoding(charset) ?? Encoding.UTF8).GetString(data.ToArray(), 0, data.Count());
            }
        }
    }
}
