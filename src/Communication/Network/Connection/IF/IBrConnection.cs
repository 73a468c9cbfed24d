/*
 * Byte-level connection with read, write and close. Half-shutdown and timeouts are each aimed at
 * input, output or both through BrConnectionDirection.
 */
namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF
{
    public enum BrConnectionDirection
    {
        Both,
        Input,
        Output,
    }

    public interface IBrConnection
    {
        int Write(byte[] buffer, int offset, int count);

        int Read(byte[] buffer, int byteOffset, int byteCount);

        void Close();

        void Shutdown(BrConnectionDirection connection);

        void SetTimeout(int milisec, BrConnectionDirection connection);
    }
}
