/*
 * Wraps a Dictionary so that many threads can read at once while writes are exclusive. Every
 * member that touches the dictionary is guarded by one shared ReaderWriterLockSlim through
 * ReadLocker and WriteLocker. Reads wait for the lock without limit; writes wait at most five
 * seconds and otherwise throw TimeoutException, leaving the dictionary unchanged. Enumeration,
 * Keys and Values return copies taken under the read lock, so they stay usable after the lock is
 * released and do not show later writes. Each call takes and releases the lock on its own, so a
 * check followed by a write in separate calls is not atomic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Obrotro.DeliveryServices.CoreUtilities.LockingHelpers;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public class MultiReadWriteDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Upper bound on a writer's wait: if readers hold the lock for more than five seconds, a
        /// write throws TimeoutException.
        /// </summary>
        private static readonly TimeSpan writeLockTimeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Read only under the read lock and changed only under the write lock.
        /// </summary>
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
        /// <summary>
        /// Built with the default no-recursion policy, so a thread that already holds this lock and
        /// tries to take it again gets LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim readerWriterLock = new ReaderWriterLockSlim();

        #region ICollection<KeyValuePair<TKey,TValue>> Methods
        /// <summary>
        /// The ReadLocker is disposed when this method returns, so the lock is already released
        /// before the caller starts iterating the list snapshot.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                // A copy taken under the lock, so writes on other threads cannot disturb the
                // enumeration once the lock is released.
                return dictionary.ToList().GetEnumerator();
            }
        }

        /// <summary>
        /// Follows the same path as the generic enumerator and gives the same kind of snapshot.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                // A copy taken under the lock, so writes on other threads cannot disturb the
                // enumeration once the lock is released.
                return dictionary.ToList().GetEnumerator();
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a key already present; the using block still
        /// releases the write lock.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                // When the lock is not gained in time, WriteLocker's flag stays false, so leaving
                // the using block does not try to exit a lock this thread never held.
                if (!locker.TryEnterWriteLock(writeLockTimeout))
                {
                    throw new TimeoutException();
                }
                dictionary.Add(item.Key, item.Value);
            }
        }

        public void Clear()
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                if (!locker.TryEnterWriteLock(writeLockTimeout))
                {
                    throw new TimeoutException();
                }
                dictionary.Clear();
            }
        }

        /// <summary>
        /// An item matches only when its key is present and the stored value equals item.Value
        /// under the default equality.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                return dictionary.Contains(item);
            }
        }

        /// <summary>
        /// Throws if the array is too small from arrayIndex on; the read lock is released either
        /// way.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).CopyTo(array, arrayIndex);
            }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                if (!locker.TryEnterWriteLock(writeLockTimeout))
                {
                    throw new TimeoutException();
                }
                // Removes the entry only when its value matches too, as ICollection requires.
                return ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Remove(item);
            }
        }

        /// <summary>
        /// The count can change as soon as the lock is released, so it cannot safely size a later
        /// CopyTo on its own.
        /// </summary>
        public int Count
        {
            get
            {
                using (var locker = new ReadLocker(readerWriterLock))
                {
                    locker.EnterReadLock();
                    return dictionary.Count;
                }
            }
        }

        public bool IsReadOnly => false;
        #endregion

        #region IDictionary<TKey,TValue> Methods
        public bool ContainsKey(TKey key)
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                return dictionary.ContainsKey(key);
            }
        }

        /// <summary>
        /// An existing key makes this throw ArgumentException; the indexer setter overwrites
        /// instead.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                if (!locker.TryEnterWriteLock(writeLockTimeout))
                {
                    throw new TimeoutException();
                }
                dictionary.Add(key, value);
            }
        }

        /// <summary>
        /// Returns false when the key is absent; that is not an error.
        /// </summary>
        public bool Remove(TKey key)
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                if (!locker.TryEnterWriteLock(writeLockTimeout))
                {
                    throw new TimeoutException();
                }
                return dictionary.Remove(key);
            }
        }

        /// <summary>
        /// When the key is missing, value is set to default(TValue) and the result is false.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                return dictionary.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key, while the setter adds the key
        /// or overwrites its value.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                using (var locker = new ReadLocker(readerWriterLock))
                {
                    locker.EnterReadLock();
                    return dictionary[key];
                }
            }
            set
            {
                using (var locker = new WriteLocker(readerWriterLock))
                {
                    if (!locker.TryEnterWriteLock(writeLockTimeout))
                    {
                        throw new TimeoutException();
                    }
                    dictionary[key] = value;
                }
            }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                using (var locker = new ReadLocker(readerWriterLock))
                {
                    locker.EnterReadLock();
                    // A read-only copy, so the caller never holds a live view of the dictionary.
                    return dictionary.Keys.ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Keys and Values are copied in separate calls, so their orders line up only if no write
        /// happens in between.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                using (var locker = new ReadLocker(readerWriterLock))
                {
                    locker.EnterReadLock();
                    return dictionary.Values.ToList().AsReadOnly();
                }
            }
        }
        #endregion
    }
}
