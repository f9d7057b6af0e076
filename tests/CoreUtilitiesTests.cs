/*
 * Tests for the core utility collections and registry helpers. A time-limited cache runs on a
 * clock that the tests drive through SystemTime.NowFunction. A set-once cache fixes each value on
 * first creation. A dictionary's enumeration and key and value views must survive writes from
 * another thread. The registry tests write real values under the platform and administration keys
 * and delete them afterward. Each TimedCacheTests test replaces the clock in its constructor and
 * restores it in Dispose, so the cache only ever sees the time the test sets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Obrotro.DeliveryServices.CoreUtilities;
using Xunit;

namespace Obrotro.Tests
{
    /// <summary>
    /// Every test that moves the SystemTime clock is in this class, so none runs beside another.
    /// </summary>
    public class TimedCacheTests : IDisposable
    {
        /// <summary>
        /// Frozen UTC time that each test moves forward by assigning to this field.
        /// </summary>
        private DateTime now = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);

        public TimedCacheTests()
        {
            // The lambda captures the field, not its current value, so every later assignment to
            // now is what the cache reads on its next call.
            SystemTime.NowFunction = () => now;
        }

        public void Dispose()
        {
            // Puts back the real clock so test classes that run later are not left on the frozen
            // time.
            SystemTime.Reset();
        }

        [Fact]
        public void ValueLastsUntilItsValidityPeriodEnds()
        {
            var cache = new TimedCache<string, string>(TimeSpan.FromMinutes(5));
            cache["a"] = "one";

            // One tick before the five-minute period ends, at 10:04:59.9999999, the value is still
            // returned.
            now = now.AddMinutes(5).AddTicks(-1);
            Assert.Equal("one", cache["a"]);

            // At exactly 10:05:00 the entry counts as expired. TryGetValue reports false and the
            // indexer gives null instead of throwing.
            now = now.AddTicks(1);
            string value;
            Assert.False(cache.TryGetValue("a", out value));
            Assert.Null(cache["a"]);
        }

        [Fact]
        public void GetOrCreateCallsTheCreatorOnlyWhenNothingValidIsCached()
        {
            var cache = new TimedCache<int, string>(TimeSpan.FromMinutes(1));
            int calls = 0;
            // The creator counts its calls and puts the count into the value, so "v7-1", "v7-2"
            // and "v7-3" show which call built each result.
            Func<int, string> creator = key => { calls++; return "v" + key + "-" + calls; };

            Assert.Equal("v7-1", cache.GetOrCreate(7, creator));
            Assert.Equal("v7-1", cache.GetOrCreate(7, creator));
            Assert.Equal(1, calls);

            // Advancing by exactly the one-minute period expires the entry, so the creator runs a
            // second time.
            now = now.AddMinutes(1);
            Assert.Equal("v7-2", cache.GetOrCreate(7, creator));

            // Removing forces a fresh creation. Removing a key that was never added (99) must not
            // throw.
            cache.Remove(7);
            Assert.Equal("v7-3", cache.GetOrCreate(7, creator));
            cache.Remove(99);
        }

        [Fact]
        public void OverwritingAKeyRestartsItsLifetime()
        {
            var cache = new TimedCache<string, string>(TimeSpan.FromMinutes(5));
            cache["a"] = "one";
            // The overwrite at minute 4 restarts the five minutes. At minute 8 "two" is still
            // valid, although the first write would have expired at minute 5.
            now = now.AddMinutes(4);
            cache["a"] = "two";
            now = now.AddMinutes(4);
            Assert.Equal("two", cache["a"]);
        }
    }

    public class SetOnceCacheTests
    {
        [Fact]
        public void BuildsEachKeysValueOnceAndRefusesChanges()
        {
            var cache = new SetOnceCache<string, string>();
            int calls = 0;
            Assert.Equal("A", cache.GetOrCreate("a", key => { calls++; return key.ToUpperInvariant(); }));
            // A value already exists, so this second creator is never called and calls stays at 1.
            Assert.Equal("A", cache.GetOrCreate("a", key => { calls++; return "other"; }));
            Assert.Equal(1, calls);
            Assert.Equal("A", cache["a"]);

            // Once created, a value can be neither replaced nor removed; both attempts throw and
            // "A" is kept.
            Assert.Throws<NotSupportedException>(() => cache["a"] = "B");
            Assert.Throws<NotSupportedException>(() => cache.Remove("a"));
            Assert.Equal("A", cache["a"]);
        }

        [Fact]
        public void MissingKeyIsNotFound()
        {
            var cache = new SetOnceCache<string, string>();
            string value;
            Assert.False(cache.TryGetValue("none", out value));
            // A missing key reads as null from the indexer, whereas MultiReadWriteDictionary
            // throws for one.
            Assert.Null(cache["none"]);
        }
    }

    public class MultiReadWriteDictionaryTests
    {
        [Fact]
        public void DictionaryOperations()
        {
            var dictionary = new MultiReadWriteDictionary<string, int>();
            dictionary.Add("one", 1);
            dictionary.Add(new KeyValuePair<string, int>("two", 2));
            dictionary["three"] = 3;
            // Indexer assignment replaces an existing value without throwing, unlike Add, and the
            // count stays at 3.
            dictionary["three"] = 33;

            Assert.Equal(3, dictionary.Count);
            Assert.Equal(33, dictionary["three"]);
            Assert.True(dictionary.ContainsKey("one"));
            bool contains = dictionary.Contains(new KeyValuePair<string, int>("two", 2));
            Assert.True(contains);
            int value;
            Assert.True(dictionary.TryGetValue("two", out value));
            Assert.Equal(2, value);
            // The test expects the keys in insertion order.
            Assert.Equal(new[] { "one", "two", "three" }, dictionary.Keys);

            Assert.True(dictionary.Remove("one"));
            Assert.False(dictionary.Remove("one"));
            var copy = new KeyValuePair<string, int>[3];
            // After "one" is removed, two pairs remain, and copying them from index 1 fills
            // indices 1 and 2 of the three-slot array.
            dictionary.CopyTo(copy, 1);
            Assert.Equal("two", copy[1].Key);

            dictionary.Clear();
            Assert.Empty(dictionary);
        }

        [Fact]
        public void DuplicateAddAndMissingKeyThrow()
        {
            var dictionary = new MultiReadWriteDictionary<string, int>();
            dictionary.Add("one", 1);
            // A duplicate Add throws and leaves the first value in place.
            Assert.Throws<ArgumentException>(() => dictionary.Add("one", 2));
            Assert.Equal(1, dictionary["one"]);
            Assert.Throws<KeyNotFoundException>(() => dictionary["none"]);
        }

        [Fact]
        public void EnumerationAndKeysAndValuesAreNotDisturbedByAnotherThreadsWrites()
        {
            var dictionary = new MultiReadWriteDictionary<string, int>();
            dictionary.Add("one", 1);
            dictionary.Add("two", 2);
            var seen = new List<string>();
            foreach (var pair in dictionary)
            {
                seen.Add(pair.Key);
                // The write runs on another thread and is waited for, so it happens while this
                // thread's enumeration is in progress. The enumerator must neither throw nor yield
                // the keys added meanwhile, which is what the seen assertion checks.
                Task.Run(() => dictionary.Add("added" + pair.Value, 0)).Wait();
            }
            foreach (var key in dictionary.Keys)
            {
                Task.Run(() => dictionary.Remove("added1")).Wait();
            }
            foreach (var value in dictionary.Values)
            {
                Task.Run(() => dictionary["again" + value] = value).Wait();
            }

            Assert.Equal(new[] { "one", "two" }, seen);
            // Count trace: one, two, added1 and added2 make 4. Removing added1 leaves 3. The
            // values then enumerated are 1, 2 and 0, which add again1, again2 and again0, giving
            // 6.
            Assert.Equal(6, dictionary.Count);
            Assert.False(dictionary.ContainsKey("added1"));
        }
    }

    public class StoreFrontRegistryTests
    {
        [Fact]
        public void PropertiesAreSetAndReadBack()
        {
            // A fresh value name per run keeps this test clear of any value already stored under
            // these keys.
            string name = "Test" + Guid.NewGuid().ToString("N");
            StoreFrontRegistry.SetPlatformProperty(name, "platform value");
            StoreFrontRegistry.SetAdministrationProperty(name, 42);
            try
            {
                Assert.Equal("platform value", StoreFrontRegistry.GetPlatformProperty(name));
                Assert.Equal(42, StoreFrontRegistry.GetAdministrationProperty(name));
                Assert.Null(StoreFrontRegistry.GetPlatformProperty(name + "Missing"));
            }
            finally
            {
                // Cleanup runs even when an assertion fails; it opens both keys writable and
                // deletes the value written to each.
                using (var key = StoreFrontRegistry.GetPlatformKey(true))
                {
                    key.DeleteValue(name);
                }
                using (var key = StoreFrontRegistry.GetAdministrationKey(true))
                {
                    key.DeleteValue(name);
                }
            }
        }

        [Fact]
        public void NoKeyOrNoNameReadsAsNullAndAnEmptyPathIsRefused()
        {
            // A null key reads as null instead of throwing.
            Assert.Null(StoreFrontRegistry.GetProperty(null, "name"));
            // Creates or opens the platform key under the local machine root, so the empty-name
            // read below has a real key to read from.
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(StoreFrontRegistry.PlatformRegistryKeyPath))
            {
                Assert.Null(StoreFrontRegistry.GetProperty(key, ""));
            }
            // An empty path is refused with ArgumentNullException, not ArgumentException.
            Assert.Throws<ArgumentNullException>(() => StoreFrontRegistry.SetProperty("", "name", "value"));
        }
    }
}
