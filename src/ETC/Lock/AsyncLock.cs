using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.ETC.Lock
{
    /// <summary>
    /// A lock that can be awaited; disposing what LockAsync returns releases it.
    /// </summary>
    public class AsyncLock
    {
        private readonly SemaphoreSlim _Semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Waits for the lock and returns the object that releases it.
        /// </summary>
        public async Task<IDisposable> LockAsync()
        {
            await _Semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(_Semaphore);
        }

        private class Releaser : IDisposable
        {
            private SemaphoreSlim _Semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                _Semaphore = semaphore;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref _Semaphore, null)?.Release();
            }
        }
    }
}
