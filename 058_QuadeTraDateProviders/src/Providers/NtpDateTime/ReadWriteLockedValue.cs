/*
 * Wraps one value behind a reader-writer lock so that many threads can read it at once while each
 * write gets exclusive access.
 */
using System.Threading;

namespace QuadeTra.DateProviders.Providers.NtpDateTime
{
    public class ReadWriteLockedValue<T>
    {
        private T innerValue;

        /// <summary>
        /// With NoRecursion, a thread that tries to enter this lock while already holding it gets a
        /// LockRecursionException instead of nesting.
        /// </summary>
        private readonly ReaderWriterLockSlim readerWriterLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
        public ReadWriteLockedValue(T defaultValue)
        {
            innerValue = defaultValue;
        }

        public T GetValue()
        {
            try
            {
                readerWriterLock.EnterReadLock();
                return innerValue;
            }
            finally
            {
                readerWriterLock.ExitReadLock();
            }
        }

        public void SetValue(T newValue)
        {
            try
            {
                // Waits until current readers have left, so no reader can see a partly written
                // value.
                readerWriterLock.EnterWriteLock();
                innerValue = newValue;
            }
            finally
            {
                readerWriterLock.ExitWriteLock();
            }
        }
    }
}
