/*
 * Declares a keyed cache: lookup, indexed get and set, get-or-create through a factory, and
 * removal.
 */
using System;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public interface ICache<TKey, TValue>
    {
        bool TryGetValue(TKey key, out TValue value);
        TValue this[TKey key] { get; set; }
        TValue GetOrCreate(TKey key, Func<TKey, TValue> creator);
        void Remove(TKey key);
    }
}
