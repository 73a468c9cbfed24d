/*
 * Wraps PJL command text in the PJL Universal Exit Language escape sequence for sending, and turns
 * reply bytes back into text, using ASCII in both directions.
 */
using System.Linq;
using System.Text;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common
{
    /// <summary>
    /// PJLの送信コマンド/受信レスポンスをbyteに変換するクラス
    /// </summary>
    public static class PJLByteDataConverter
    {
        /// <summary>
        /// Builds ESC "%-12345X", the command bytes, CR LF, ESC "%-12345X", CR LF, so the command
        /// sits between one escape sequence and a trailing line break, escape sequence and line
        /// break.
        /// </summary>
        public static byte[] ConvertToByteCommand(this string pjl)
        {
			return PjlFirstrData.Concat((ToByte(pjl)))
				.Concat(PjlEndData)
                .ToArray();
		}


        /// <summary>
        /// PJLのレスポンスのうち判定部分を除いたPJLのレスポンスさらにこの後にstatusコードが付属
        /// </summary>
        public static string ConvertToString(this byte[] pjlResponse)
        {
            // レスポンスはアスキーエンコード固定、SetJoblaの"Language"項目は暫定的にEnglish固定とする
            return Encoding.ASCII.GetString(pjlResponse);

        }

        private static byte[] ToByte(string str)
        {
            return Encoding.ASCII.GetBytes(str);
	}

        /// <summary>
        /// These members are expression-bodied, so each access builds a new array.
        /// </summary>
        private static byte[] PjlFirstrData => new byte[] { 0x1B }.Concat(ToByte("%-12345X")).ToArray();


        // 終端コマンド
        private static byte[] PjlEndData => PjlReturnCode
                .Concat(PjlFirstrData)
                .Concat(PjlReturnCode)
                .ToArray();

        // 改行コード
        private static byte[] PjlReturnCode => new byte[] { 0x0D, 0x0A };

    }
}
