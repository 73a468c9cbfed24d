// Stand-in for the brml04Wrapper USB library: the result types of its USB link (see UsbCommunication.cs).

namespace brml04Wrapper
{
    /// <summary>
    /// Result of a USB link operation. The numbers are those of BrCommunicationResult, which the
    /// library casts this enum to through int.
    /// </summary>
    public enum UsbCommunicationResult
    {
        /// <summary>
        /// Success.
        /// </summary>
        NoError = 0,

        /// <summary>
        /// Another link has the device open.
        /// </summary>
        ErrorExcludedByOtherCommunication = 1,

        /// <summary>
        /// The device cannot be reached, or the link to it broke.
        /// </summary>
        Error_FailedCommunication = 2,

        /// <summary>
        /// The link is not open.
        /// </summary>
        ErrorClosedState = -2,
    }

    /// <summary>
    /// Result of one read from the USB link.
    /// </summary>
    public class UsbCommunicationReceiveResult
    {
        /// <summary>
        /// Initializes a read result.
        /// </summary>
        public UsbCommunicationReceiveResult(UsbCommunicationResult result, string receivedData, byte[] receivedRawData)
        {
            Result = result;
            ReceivedData = receivedData;
            ReceivedRawData = receivedRawData;
        }

        /// <summary>
        /// Result of the read.
        /// </summary>
        public UsbCommunicationResult Result { get; }

        /// <summary>
        /// The bytes read, as ASCII text; empty when nothing was read.
        /// </summary>
        public string ReceivedData { get; }

        /// <summary>
        /// The bytes read; empty (never null) when nothing was read.
        /// </summary>
        public byte[] ReceivedRawData { get; }
    }
}
