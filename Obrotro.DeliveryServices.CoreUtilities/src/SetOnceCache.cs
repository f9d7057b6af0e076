/*
 * Caches one value per key, created at most once even when threads race. GetOrAdd may build spare
 * Lazy wrappers, but only the stored one is returned and evaluated. If creator throws, the Lazy
 * keeps that exception and rethrows it on every later read of the key. Values cannot be replaced
 * or removed: the setter and Remove throw NotSupportedException.
 */
using System;
using System.Collections.Concurrent;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public class SetOnceCache<TKey, TValue> : ICache<TKey, TValue> where TValue : class
    {
        private readonly ConcurrentDictionary<TKey, Lazy<TValue>> cacheValues = new ConcurrentDictionary<TKey, Lazy<TValue>>();

        public TValue GetOrCreate(TKey key, Func<TKey, TValue> creator)
        {
            Lazy<TValue> lazyValue = cacheValues.GetOrAdd(key, k => new Lazy<TValue>(() => creator(k)));
            return lazyValue.Value;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            Lazy<TValue> lazyValue;
            bool keyExists = cacheValues.TryGetValue(key, out lazyValue);
            // Reading Value here waits for a creation still running on another thread, or rethrows
            // that creation's cached exception.
            value = keyExists ? lazyValue.Value : default(TValue);
            return keyExists;
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                // A missing key yields null rather than an exception, because TValue is restricted
                // to reference types.
                TryGetValue(key, out value);
                return value;
            }
            set { throw new NotSupportedException(); }
        } // This cache does not expose direct mutations of values: the values are only created once if the key doesnt exist

        public void Remove(TKey key)
        {
            throw new NotSupportedException();
        }
    }
}
