using System;
using System.Collections.Generic;
using System.Linq;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    using System.Threading;

    using Obrotro.DeliveryServices.CoreUtilities.LockingHelpers;

    /// <summary>
    /// Simple cache with timed expiration of entries
    /// </summary>
    /// <remarks>
    /// This cache class is a simple implementation of a generic cache. Expired entries are never returned, but they are only
    /// removed from the cache when an entry is set or removed, so if the cache is very infrequently written, it might still hold them
    /// </remarks>
    /// <typeparam name="TKey">Type of keys</typeparam>
    /// <typeparam name="TValue">Type of cached data. Should be (logically) a readonly object, no concurrency guarantees are 
    /// made on this</typeparam>
    public class TimedCache<TKey, TValue> : ICache<TKey, TValue>
    {
        /// <summary>
        /// The time the entries in the cache stay valid
        /// </summary>
        private readonly TimeSpan validityPeriod;

        /// <summary>
        /// Embeds a data item and its timestamp
        /// </summary>
        private class TimestampedData
        {
            /// <summary>
            /// Time of expiration
            /// </summary>
            private readonly DateTime expires;

            /// <summary>
            /// Data of the entry
            /// </summary>
            private readonly TValue data;

            /// <summary>
            /// Initializes a new instance of the <see cref="TimestampedData"/> class, welding together a data item with its timestamp
            /// </summary>
            /// <param name="data">Data item</param>
            /// <param name="validityPeriod">The validity period.</param>
            public TimestampedData(TValue data, TimeSpan validityPeriod)
            {
                this.data = data;
                // Expiry is fixed at construction; e.g. written at 10:00:00 with a 5 minute
                // period, it is valid until just before 10:05:00.
                expires = SystemTime.Now + validityPeriod;
            }

            /// <summary>
            /// Gets the data.
            /// </summary>
            /// <value>
            /// The data.
            /// </value>
            public TValue Data
            {
                get { return data; }
            }
            /// <summary>
            /// Determines whether the data is still valid
            /// </summary>
            /// <returns>True if data has not expired</returns>
            public bool IsValid()
            {
                // Strict comparison makes an entry invalid exactly at its expiry instant. With a
                // zero validityPeriod nothing is ever returned, and a negative one makes entries
                // expired at once.
                return SystemTime.Now < expires;
            }
        }


        /// <summary>
        /// The cache - simple dictionary
        /// </summary>
        private readonly Dictionary<TKey, TimestampedData> cache = new Dictionary<TKey, TimestampedData>();

        /// <summary>
        /// Object to lock on
        /// </summary>
        private readonly ReaderWriterLockSlim readerWriterLock = new ReaderWriterLockSlim();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TimedCache&lt; TKey, TValue&gt;"/> class.
        /// </summary>
        /// <param name="validityPeriod">The validity period.</param>
        /// <remarks>Entries in the cache are valid until, but not at, the point SystemTime.Now + validityPeriod</remarks>
        public TimedCache(TimeSpan validityPeriod)
        {
            this.validityPeriod = validityPeriod;
        }

        /// <summary>
        /// Retrieves a value from the cache
        /// </summary>
        /// <param name="key">Key of the data</param>
        /// <param name="value">Data retrieved</param>
        /// <returns>True if the data retrieved is valid, false if no data was found at the key or it expired</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            // Set before locking so the out parameter is assigned on every return path.
            value = default(TValue);

            using (var locker = new ReadLocker(readerWriterLock))
            {
                locker.EnterReadLock();
                
                TimestampedData data;
                // An expired entry stays in the dictionary here; reads hold only the read lock and
                // so cannot remove it.
                if (cache.TryGetValue(key, out data) && data.IsValid())
                {
                    value = data.Data;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Indexer to directly access data at certain key
        /// </summary>
        /// <param name="key">Key of the data</param>
        /// <returns>The value at the key, (default(TValue)) if invalid or missing</returns>
        public TValue this[TKey key]
        {
            get
            {
                TValue val;
                // Missing and expired keys both yield default(TValue), so a stored default value
                // cannot be told apart from absence here; use TryGetValue for that.
                TryGetValue(key, out val);
                return val;
            }
            set
            {
                using (var locker = new WriteLocker(readerWriterLock))
                {
                    locker.EnterWriteLock();
                    // poor man's sliding cleanup.
                    Purge();
                    // Each write gets a fresh expiry of now plus validityPeriod; overwriting an
                    // existing key restarts its lifetime.
                    cache[key] = new TimestampedData(value, validityPeriod);
                }
            }
        }

        /// <summary>
        /// Retrieves the value of the cache and refreshes it if not present
        /// </summary>
        /// <param name="key">Key of the data</param>
        /// <param name="creator">Method to generate data when its not cached</param>
        /// <returns>Data at key</returns>
        public TValue GetOrCreate(TKey key, Func<TKey, TValue> creator)
        {
            TValue result;

            if (!TryGetValue(key, out result))
            {
                // The creator runs outside any lock, so two threads missing the same key may both
                // call it; the last write wins and each caller returns its own result.
                result = creator(key);
                this[key] = result;
            }

            return result;
        }

        /// <summary>
        /// Removes the value of the cache
        /// </summary>
        /// <param name="key">Key of the data</param>
        /// <remarks>If the key is not present TimedCache will silently ignore the request</remarks>
        public void Remove(TKey key)
        {
            using (var locker = new WriteLocker(readerWriterLock))
            {
                locker.EnterWriteLock();
                Purge();
                // Removing an absent key is a no-op, but the purge still runs.
                cache.Remove(key);
            }
        }

        /// <summary>
        /// Removes entries that expired from the cache.
        /// </summary>
        /// <remarks>This method is helpful to prevent a cache filled with garbage, if there is ever 
        /// a lot of keys added.</remarks>
        private void Purge()
        {
            // Keys are collected into a list first because removing from the dictionary while
            // enumerating it would throw. Costs one full scan on every write or remove, so heavy
            // writers pay O(n) each time.
            List<TKey> entriesToRemove =
                cache.Where(entry => entry.Value.IsValid() == false).Select(entry => entry.Key).ToList();

            entriesToRemove.ForEach(key => cache.Remove(key));
        }
    }
}
