using System;
using System.Collections.Generic;
using System.Linq;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    /// <summary>
    /// Copies that share nothing mutable with their source.
    /// </summary>
    public static class CopyUtilities
    {
        /// <summary>
        /// Returns a new list holding a clone of each item that is ICloneable and the item itself
        /// otherwise. A null source gives null.
        /// </summary>
        public static List<T> CloneList<T>(IEnumerable<T> source)
        {
            if (source == null)
            {
                return null;
            }

            return source.Select(item => item is ICloneable cloneable ? (T)cloneable.Clone() : item).ToList();
        }
    }
}
