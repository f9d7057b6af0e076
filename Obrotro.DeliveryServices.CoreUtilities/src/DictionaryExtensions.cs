using System.Collections.Generic;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns the value stored under the key, or the type's default when the key is absent.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
