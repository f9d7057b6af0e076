/*
 * Write-lock counterpart of ReadLocker that adds a timed TryEnterWriteLock. Dispose exits the lock
 * only when needsUnlocking is true, and then only once.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Obrotro.DeliveryServices.CoreUtilities.LockingHelpers
{
    public class WriteLocker : IDisposable
    {
        private readonly ReaderWriterLockSlim readerWriterLock;
        private bool needsUnlocking;

        public WriteLocker(ReaderWriterLockSlim readerWriterLock)
        {
            this.readerWriterLock = readerWriterLock;
        }

        public void EnterWriteLock()
        {
            // As in ReadLocker, the flag is set before blocking, so a throwing EnterWriteLock
            // leaves Dispose to attempt an exit, which is then logged and ignored.
            needsUnlocking = true;
            this.readerWriterLock.EnterWriteLock();
        }

        public bool TryEnterWriteLock(TimeSpan timeout)
        {
            // On timeout the flag becomes false, so Dispose leaves the lock alone; callers must
            // check the result before writing.
            needsUnlocking = readerWriterLock.TryEnterWriteLock(timeout);
            return needsUnlocking;
        }

        public void Dispose()
        {
            if (needsUnlocking)
            {
                try
                {
                    readerWriterLock.ExitWriteLock();
                }
                catch (SynchronizationLockException ex)
                {
                    // Exit failures are logged rather than thrown, so a failed release never hides
                    // an exception already leaving the using block.
                    Trace.TraceWarning("Failed to exit write lock cleanly (ignoring): {0}", ex);
                }
                needsUnlocking = false;
            }
        }
    }
}
