/*
 * Holds the device info, language parameter and timeout handed to CreateService, which only calls
 * the internal constructor. RestoreService rejects a null argument with ArgumentNullException.
 * Dispose only marks the object as disposed.
 */
using Norvirex.AppDevKit.Common;
using System;


namespace Norvirex.AppDevKit.Query2.LibraryInterface.Real
{
#pragma warning disable 1591
    public class QueryService : IDisposable
    {
        private DeviceInfo _DeviceInfo { get; }
        private LangParam _LangID { get; }
        private int _Timeout { get; }


        internal QueryService(DeviceInfo deviceInfo, LangParam langID, int timeout)
        {
            _DeviceInfo = deviceInfo;
            _LangID = langID;
            _Timeout = timeout;
        }

        public static QueryService CreateService(DeviceInfo deviceInfo, LangParam langID, int timeout)
        {
            return new QueryService(deviceInfo, langID, timeout);
        }


        public static QueryService RestoreService(QueryCapabilities capabilities)
        {
            if(capabilities == null)
            {
                throw new ArgumentNullException();
            }
            return null;
        }


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Sets the flag the first time it runs; a second call, or the finalizer after an explicit
        /// Dispose, finds the flag set and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        ~QueryService()
        {
            Dispose(false);
        }

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
