/*
 * Wraps a USB connection from the brml04 wrapper library behind IBrUsbCommunication and turns the
 * wrapper's result codes into BrCommunicationResult values through the extension class at the
 * bottom. Callers open the connection, send PJL strings and receive data. IsOpened becomes true
 * only when Open reports NoError and is cleared by Close. Disposal, whether explicit or from the
 * finalizer, calls Close once, guarded by disposedValue.
 */
using System;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using brml04wrapper = brml04Wrapper;

namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real
{
    public class BrUsbCommunication : IBrUsbCommunication, IDisposable
    {
        private bool disposedValue = false;
        private brml04wrapper.UsbCommunication _UsbCommunication { get; }

        /// <summary>
        /// Picks the device by printer name; the priority flag goes to the wrapper unchanged.
        /// </summary>
        public BrUsbCommunication(string printerName, bool isLowPriolity = true)
        {
            _UsbCommunication = new brml04wrapper.UsbCommunication(printerName, isLowPriolity);
        }

        /// <summary>
        /// Picks the device by vendor name, product name and GUID instead of a printer name.
        /// </summary>
        public BrUsbCommunication(string venderName, string productName, Guid guid, bool isLowPriority = true)
        {
            _UsbCommunication = new brml04wrapper.UsbCommunication(venderName, productName, guid, isLowPriority);
        }

        public void Close()
        {
            _UsbCommunication.Close();
            // Cleared after every Close, even when the connection was never opened.
            IsOpened = false;
        }

        public BrCommunicationResult Open()
        {
            var res = _UsbCommunication.Open().ToBrUsbCommunicationResult();
            // Any result other than NoError leaves IsOpened unchanged.
            if(res == BrCommunicationResult.NoError)
            {
                IsOpened = true;
            }
            return res;
        }

        public BrCommunicationReceiveResult ReceiveData()
        {
            // Every call passes the fixed argument 10000 to the wrapper; callers cannot change it.
            return _UsbCommunication.ReceiveData(10000).ToBrUsbCommunicationReceiveResult();
        }

        public BrCommunicationResult SendPjl(string pjl)
        {
            return _UsbCommunication.SendPJL(pjl).ToBrUsbCommunicationResult();
        }

        public bool IsOpened { get; private set; }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Runs Close on both the explicit and the finalizer path, and also when Open never
                // succeeded.
                Close();
                disposedValue = true;
            }
        }

        ~BrUsbCommunication()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(false);
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            // Stops the finalizer from calling Dispose(false) a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }
    }

    static class BrUsbCommunicationResultExtensions
    {
        public static BrCommunicationResult ToBrUsbCommunicationResult(this brml04wrapper.UsbCommunicationResult self)
        {
            // Compares the wrapper code with the local enum by its integer value, so a code with
            // no matching BrCommunicationResult member becomes OtherError, and a matching one
            // keeps its numeric value.
            return !Enum.IsDefined(typeof(BrCommunicationResult), (int)self) ? BrCommunicationResult.OtherError : (BrCommunicationResult)self;
        }

        public static BrCommunicationReceiveResult ToBrUsbCommunicationReceiveResult(this brml04wrapper.UsbCommunicationReceiveResult self)
        {
            // Only the result code is mapped; the received data and raw data pass through as they
            // are.
            return new BrCommunicationReceiveResult(self.Result.ToBrUsbCommunicationResult(), self.ReceivedData, self.ReceivedRawData);
        }
    }
}
