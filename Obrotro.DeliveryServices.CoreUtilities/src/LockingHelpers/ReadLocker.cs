/*
 * Holds a read lock on a shared ReaderWriterLockSlim for the span of a using block. EnterReadLock
 * takes the lock, and Dispose releases it at most once, clearing the flag so that a second Dispose
 * does nothing.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Obrotro.DeliveryServices.CoreUtilities.LockingHelpers
{
    public class ReadLocker : IDisposable
    {
        private readonly ReaderWriterLockSlim readerWriterLock;
        private bool needsUnlocking;

        public ReadLocker(ReaderWriterLockSlim readerWriterLock)
        {
            this.readerWriterLock = readerWriterLock;
        }

        public void EnterReadLock()
        {
            // The flag is set before blocking, so if EnterReadLock throws, Dispose still tries to
            // exit; the SynchronizationLockException that exit raises is logged as a warning, not
            // thrown.
            needsUnlocking = true;
            this.readerWriterLock.EnterReadLock();
        }

        public void Dispose()
        {
            if (needsUnlocking)
            {
                try
                {
                    readerWriterLock.ExitReadLock();
                }
                catch (SynchronizationLockException ex)
                {
                    Trace.TraceWarning("Failed to exit read lock cleanly (ignoring): {0}", ex);
                }
                needsUnlocking = false;
            }
        }
    }
}
