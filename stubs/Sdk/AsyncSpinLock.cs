// Stand-in for the platform SDK's async lock (Torritix.GalveVex.Sdk.Common.Utilities.Concurrency),
// written from the library's calls: one holder at a time, until it disposes what it was given.
using Torritix.GalveVex.Sdk.Common.Utilities.Logging;

namespace Torritix.GalveVex.Sdk.Common.Utilities.Concurrency
{
    public sealed class AsyncSpinLock
    {
        private readonly IDtpLog _log;

        private readonly SemaphoreSlim _semaphore = new(1, 1);

        public AsyncSpinLock(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Waits until the lock is free, then holds it until the result is disposed.
        /// </summary>
        /// <exception cref="TimeoutException">The lock was not free within the timeout.</exception>
        /// <exception cref="OperationCanceledException">The token was cancelled while waiting.</exception>
        public async Task<IDisposable> SpinAsync(TimeSpan timeout, CancellationToken cancellationToken)
        {
            if (!await _semaphore.WaitAsync(timeout, cancellationToken))
            {
                _log.Error($"{nameof(SpinAsync)}: lock not acquired within {timeout}");
                throw new TimeoutException($"Lock not acquired within {timeout}");
            }

            return new Holder(_semaphore);
        }

        private sealed class Holder : IDisposable
        {
            private SemaphoreSlim _semaphore;

            public Holder(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose() => Interlocked.Exchange(ref _semaphore, null)?.Release();
        }
    }
}
