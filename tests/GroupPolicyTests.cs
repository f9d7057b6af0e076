/*
 * Tests the policy-settings layer. MachineSettings and SessionSettings declare their settings with
 * PolicySetting attributes and read them through FindSetting. PolicyWriter writes policy values,
 * local defaults and session keys, and NativeRegistry checks the resulting keys directly. A read
 * resolves to a written policy value, then a local default, then the attribute's Default, and a
 * repeated read on one instance is answered from its cache until RereadSettings. Each
 * GroupPolicyTests test cleans the machine registry before and after it runs, and trace records
 * from concurrent readers are captured and checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Obrotro.GroupPolicy.Accessors;
using Xunit;

namespace Obrotro.Tests
{
    /// <summary>
    /// Settings of the whole machine, as a library caller declares them.
    /// </summary>
    public class MachineSettings : PolicySettingsBase
    {
        public MachineSettings()
        {
            Init();
        }

        /// <summary>
        /// The path is relative. The CleanRegistry tests find Tests\Machine both under the policies
        /// root and under the local-defaults root.
        /// </summary>
        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine", Value = "Title", Default = "untitled")]
        public string Title
        {
            get { return FindSetting<string>("Title"); }
        }

        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine", Value = "Limit", Default = 10)]
        public int Limit
        {
            get { return FindSetting<int>("Limit"); }
        }

        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine\Flags", Value = "Enabled", Default = true)]
        public bool Enabled
        {
            // The bool is read back as an int, and any nonzero value means enabled. Writing false
            // makes this read false.
            get { return FindSetting<int>("Enabled") != 0; }
        }

        /// <summary>
        /// An array setting on its own subkey; it reads back element for element in order.
        /// </summary>
        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine\Lists", Value = "Servers", Default = new[] { "default" })]
        public string[] Servers
        {
            get { return FindSetting<string[]>("Servers"); }
        }

        /// <summary>
        /// SuppressLocalDefault makes a local default be ignored: the defaults test writes one and
        /// still gets "policy default".
        /// </summary>
        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine", Value = "PolicyOnly", Default = "policy default", SuppressLocalDefault = true)]
        public string PolicyOnly
        {
            get { return FindSetting<string>("PolicyOnly"); }
        }

        /// <summary>
        /// Declares no Default; the tests read it only after a value has been written.
        /// </summary>
        [PolicySetting(Phase = Phase.Machine, Path = @"Tests\Machine", Value = "Owner")]
        public string Owner
        {
            get { return FindSetting<string>("Owner"); }
        }

        /// <summary>
        /// Carries no PolicySetting attribute, so it is not a setting and the writer refuses its
        /// name.
        /// </summary>
        public string NotASetting
        {
            get { return ""; }
        }
    }

    public class GroupPolicyTests : IDisposable
    {
        public GroupPolicyTests()
        {
            // The values live in the machine registry, so cleaning before and after each test
            // keeps results independent of test order and of earlier runs.
            PolicyWriter.CleanRegistry<MachineSettings>();
        }

        public void Dispose()
        {
            PolicyWriter.CleanRegistry<MachineSettings>();
        }

        private static T Read<T>(MachineSettings settings, string name, PolicyResult expected)
        {
            PolicyResult result;
            // Besides the value, reports where it came from, and the helper asserts that source.
            T value = settings.FindSettingWithResult<T>(name, out result);
            Assert.Equal(expected, result);
            return value;
        }

        [Fact]
        public void WrittenSettingIsReadFromPolicyThenFromTheCache()
        {
            PolicyWriter.SetSetting<MachineSettings>("Title", "Quarterly");
            // Lowercase "limit" still sets Limit, as the read of 25 shows, so the writer matches
            // names regardless of case.
            PolicyWriter.SetSetting<MachineSettings>("limit", 25);
            PolicyWriter.SetSetting<MachineSettings>("Enabled", false);
            PolicyWriter.SetSetting<MachineSettings>("Servers", new[] { "one", "two" });
            PolicyWriter.SetSetting<MachineSettings>("Owner", "red");

            using (var settings = new MachineSettings())
            {
                Assert.Equal("Quarterly", Read<string>(settings, "Title", PolicyResult.EnabledGpo));
                // The same read on the same instance is now answered from its cache.
                Assert.Equal("Quarterly", Read<string>(settings, "Title", PolicyResult.Cache));
                Assert.Equal(25, settings.Limit);
                Assert.False(settings.Enabled);
                Assert.Equal(new[] { "one", "two" }, settings.Servers);
                Assert.Equal("red", settings.Owner);
            }
        }

        /// <summary>
        /// Reads settings on threads of the test's own, with the trace records of 005 caught, and
        /// returns the method entry and exit records of those threads.
        /// </summary>
        private static List<string> EntryExitRecords(int threads, Action<MachineSettings> read)
        {
            // Holds in memory every trace record written during the reads. The listener is removed
            // in finally so later tests do not write into it.
            var records = new StringWriter();
            var listener = new TextWriterTraceListener(records);
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                var readers = new List<Thread>();
                for (int i = 0; i < threads; i++)
                {
                    // Each thread creates and disposes its own settings object and is named
                    // ReaderN. The name appears in records as "(ReaderN)", which the filters below
                    // select on.
                    readers.Add(new Thread(() => { using (var settings = new MachineSettings()) { read(settings); } }) { Name = "Reader" + i });
                }
                readers.ForEach(thread => thread.Start());
                readers.ForEach(thread => thread.Join());
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
            // Keeps only records that name a reader thread or the registry-read method.
            return new List<string>(records.ToString().Split('\n')).FindAll(record => record.Contains("(Reader") || record.Contains(".ReadFromRegistry"));
        }

        [Fact]
        public void TraceRecordsOfRepeatedReadsKeepTheirIndent()
        {
            // Title is read first, then Limit, giving two registry reads on one thread. Both entry
            // records must be identical, leading indent included, so the indent does not keep
            // growing from one read to the next.
            var records = EntryExitRecords(1, settings => settings.Title.Insert(0, settings.Limit.ToString()));

            var entries = records.FindAll(record => record.EndsWith("(Reader0) PolicySettingAttribute.ReadFromRegistry()"));
            Assert.Equal(2, entries.Count);
            Assert.Equal(entries[0], entries[1]);
        }

        [Fact]
        public void TraceRecordsOfThreadsReadingTogetherStayWhole()
        {
            PolicyWriter.SetSetting<MachineSettings>("Title", "shared");
            var records = EntryExitRecords(4, settings =>
            {
                // Each thread runs 500 rounds of a read followed by a reread.
                for (int i = 0; i < 500; i++)
                {
                    settings.Title.Trim();
                    settings.RereadSettings();
                }
            });

            // 4008 reader records is 1002 per thread. A lost record, or two records merged into
            // one, changes this count.
            Assert.Equal(4008, records.FindAll(record => record.Contains("(Reader")).Count);
            // Every kept record must be one whole Paranoid record from this module, with only
            // spaces before the thread name. Output from two threads mixed into one record would
            // fail the pattern.
            Assert.All(records, record => Assert.Matches(@"^\[MX_GroupPolicy_Accessors\] Paranoid Informational: *\([^()]+\) PolicySettingAttribute\.ReadFromRegistry(, key == null)?\(\)$", record));
        }

        [Fact]
        public void LocalDefaultAndAttributeDefault()
        {
            using (var settings = new MachineSettings())
            {
                // With nothing written, the attribute's Default is used and reported as Default.
                Assert.Equal("untitled", Read<string>(settings, "Title", PolicyResult.Default));
                Assert.Equal(10, settings.Limit);
                Assert.True(settings.Enabled);
                Assert.Equal(new[] { "default" }, settings.Servers);
            }

            PolicyWriter.SetSettingLocalDefault<MachineSettings>("Title", "local title");
            PolicyWriter.SetSettingLocalDefault<MachineSettings>("PolicyOnly", "local value");
            using (var settings = new MachineSettings())
            {
                // A local default outranks the attribute Default.
                Assert.Equal("local title", Read<string>(settings, "Title", PolicyResult.Local));
                Assert.Equal("policy default", Read<string>(settings, "PolicyOnly", PolicyResult.Default));
            }

            // A policy value outranks the local default written just before it.
            PolicyWriter.SetSetting<MachineSettings>("Title", "policy title");
            using (var settings = new MachineSettings())
            {
                Assert.Equal("policy title", Read<string>(settings, "Title", PolicyResult.EnabledGpo));
            }
        }

        [Fact]
        public void CleanRegistryRemovesTheValuesAndTheKeysLeftEmpty()
        {
            PolicyWriter.SetSetting<MachineSettings>("Title", "t");
            PolicyWriter.SetSetting<MachineSettings>("Enabled", true);
            PolicyWriter.SetSetting<MachineSettings>("Servers", new[] { "s" });
            PolicyWriter.SetSettingLocalDefault<MachineSettings>("Title", "local");
            // Flags is a subkey of Tests\Machine and exists only because Enabled was written.
            Assert.True(NativeRegistry.KeyExists(@"Software\Policies\Obrotro\Tests\Machine\Flags"));
            Assert.True(NativeRegistry.KeyExists(@"Software\Obrotro\GroupPolicy\Defaults\Tests\Machine"));

            PolicyWriter.CleanRegistry(typeof(MachineSettings));

            // Keys left empty are removed upward: Tests\Machine under the policies root, and the
            // whole Tests branch under the defaults root.
            Assert.False(NativeRegistry.KeyExists(@"Software\Policies\Obrotro\Tests\Machine"));
            Assert.False(NativeRegistry.KeyExists(@"Software\Obrotro\GroupPolicy\Defaults\Tests"));
            using (var settings = new MachineSettings())
            {
                Assert.Equal("untitled", Read<string>(settings, "Title", PolicyResult.Default));
            }
        }

        [Fact]
        public void CleanRegistryKeepsKeysThatStillHoldSomething()
        {
            PolicyWriter.SetSetting<MachineSettings>("Title", "t");
            // A value the settings class does not declare keeps Tests\Machine in place after
            // cleaning.
            NativeRegistry.SetString(@"Software\Policies\Obrotro\Tests\Machine", "Other", "kept");

            PolicyWriter.CleanRegistry<MachineSettings>();

            Assert.True(NativeRegistry.KeyExists(@"Software\Policies\Obrotro\Tests\Machine"));
            using (var settings = new MachineSettings())
            {
                // The declared Title value was removed, so the attribute default comes back.
                Assert.Equal("untitled", settings.Title);
            }
            NativeRegistry.SetString(@"Software\Policies\Obrotro\Tests\Machine", "Other", "");
        }

        [Fact]
        public void RereadPicksUpAChangeAndNamesIt()
        {
            PolicyWriter.SetSetting<MachineSettings>("Title", "before");
            PolicyWriter.SetSetting<MachineSettings>("Limit", 1);
            using (var settings = new MachineSettings())
            {
                Assert.Equal("before", settings.Title);
                Assert.Equal(1, settings.Limit);
                var changed = new List<string>();
                var completed = new List<string>();
                // PropertyChanged fires once per changed property, and PropertyChangeCompleted
                // carries the names changed by one reread.
                settings.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
                settings.PropertyChangeCompleted += (sender, args) => completed.AddRange(args.PropertiesChanged);

                PolicyWriter.SetSetting<MachineSettings>("Title", "after");
                // Writing alone does not change what this instance returns; the cached value stays
                // until a reread.
                Assert.Equal("before", settings.Title);
                PolicyWriter.RereadSettings(settings);

                Assert.Equal("after", settings.Title);
                // Limit was not changed, so it appears in neither event list.
                Assert.Equal(1, settings.Limit);
                Assert.Equal(new[] { "Title" }, changed);
                Assert.Equal(new[] { "Title" }, completed);

                // A reread with nothing changed leaves the completed list as it was.
                settings.RereadSettings();
                Assert.Equal(new[] { "Title" }, completed);
            }
        }

        [Fact]
        public void WriterRefusesUnknownNamesAndMismatchedValues()
        {
            // An undeclared name and a property without the attribute are refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => PolicyWriter.SetSetting<MachineSettings>("Missing", "x"));
            Assert.Throws<ArgumentException>(() => PolicyWriter.SetSetting<MachineSettings>("NotASetting", "x"));
            // A string for an int setting throws InvalidCastException and writes nothing, so Limit
            // still reads its default of 10.
            Assert.Throws<InvalidCastException>(() => PolicyWriter.SetSetting<MachineSettings>("Limit", "many"));
            using (var settings = new MachineSettings())
            {
                Assert.Equal(10, settings.Limit);
            }
        }
    }

    /// <summary>
    /// Settings of one session, named by the session's key, as a service reads them for it.
    /// </summary>
    public class SessionSettings : PolicySettingsBase
    {
        public SessionSettings(Guid sessionKey)
        {
            // The key is assigned before Init, matching the order in which the constructor sets up
            // the session.
            ExplicitSessionKey = sessionKey;
            Init();
        }

        /// <summary>
        /// One Session-phase and one User-phase setting; both are read through the explicit session
        /// below.
        /// </summary>
        [PolicySetting(Phase = Phase.Session, Path = @"Tests", Value = "Printer", Default = "none")]
        public string Printer
        {
            get { return FindSetting<string>("Printer"); }
        }

        [PolicySetting(Phase = Phase.User, Path = @"Tests", Value = "Theme", Default = "plain")]
        public string Theme
        {
            get { return FindSetting<string>("Theme"); }
        }
    }

    public class SessionPolicyTests
    {
        private const int SessionId = 4711;
        /// <summary>
        /// The connection key's path embeds the session id, and its CtxSessionKey value must hold
        /// the settings' session key for reads to succeed.
        /// </summary>
        private const string ConnectionKey = @"Software\Obrotro\Ica\Session\4711\Connection";

        [Fact]
        public void ExplicitSessionReadsItsSettingsUntilItsKeyNoLongerMatches()
        {
            var sessionKey = Guid.NewGuid();
            // Links the session key to the session id. The connection key then records the same
            // key as a braced GUID.
            PolicyWriter.WriteSessionKey(sessionKey, SessionId);
            NativeRegistry.SetString(ConnectionKey, "CtxSessionKey", sessionKey.ToString("B"));
            // Writes values for this particular session id instead of for the whole machine.
            PolicyWriter.SetSetting(typeof(SessionSettings), SessionId, "Printer", "office");
            PolicyWriter.SetSetting(typeof(SessionSettings), SessionId, "Theme", "dark");
            try
            {
                using (var settings = new SessionSettings(sessionKey))
                {
                    Assert.Equal("office", settings.Printer);
                    Assert.Equal("dark", settings.Theme);

                    // Replacing the recorded key with another GUID makes the next read throw
                    // InvalidOperationException with exactly this message.
                    NativeRegistry.SetString(ConnectionKey, "CtxSessionKey", Guid.NewGuid().ToString("B"));
                    var refused = Assert.Throws<InvalidOperationException>(() => settings.Printer);
                    Assert.Equal("The Session is no longer valid", refused.Message);
                }
            }
            finally
            {
                // Removes the session's values and the key link even if an assertion failed.
                PolicyWriter.CleanRegistry(typeof(SessionSettings), SessionId);
                PolicyWriter.DeleteSessionKey(sessionKey);
            }
        }

        [Fact]
        public void DeletedOrEmptySessionKeyIsRefused()
        {
            var sessionKey = Guid.NewGuid();
            PolicyWriter.WriteSessionKey(sessionKey, SessionId + 1);
            PolicyWriter.DeleteSessionKey(sessionKey);
            // Once its link is deleted, the key is refused by the constructor with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new SessionSettings(sessionKey));

            // Guid.Empty is refused with ArgumentNullException by the writer, by the deleter and
            // by the constructor.
            Assert.Throws<ArgumentNullException>(() => PolicyWriter.WriteSessionKey(Guid.Empty, 1));
            Assert.Throws<ArgumentNullException>(() => PolicyWriter.DeleteSessionKey(Guid.Empty));
            Assert.Throws<ArgumentNullException>(() => new SessionSettings(Guid.Empty));
            // Deleting a key that was never written does not throw.
            PolicyWriter.DeleteSessionKey(Guid.NewGuid());
        }
    }

    public class PropertyBagTests
    {
        [Fact]
        public void SetRaisesPropertyChangedOnlyOnAChange()
        {
            var owner = new object();
            // The owner given here is the sender of every PropertyChanged event.
            var bag = new PropertyBag(owner);
            var changes = new List<string>();
            bag.PropertyChanged += (sender, args) =>
            {
                Assert.Same(owner, sender);
                changes.Add(args.PropertyName);
            };

            bag.Set("count", 1);
            // Setting the same value again raises nothing.
            bag.Set("count", 1);
            bag.Set("count", 2);
            // Trace: "name" was never set and reads as null, so setting null raises nothing. "n"
            // then raises, and null again raises, which gives the two "name" entries.
            bag.Set<string>("name", null);
            bag.Set("name", "n");
            bag.Set<string>("name", null);

            Assert.Equal(new[] { "count", "count", "name", "name" }, changes);
            Assert.Equal(2, bag.Get<int>("count"));
            Assert.Null(bag.Get<string>("name"));
            // The key stays present after being set to null, so ContainsKey is true even though
            // the value is null.
            Assert.True(bag.ContainsKey("name"));
            Assert.False(bag.ContainsKey("missing"));
            // A missing int key reads as 0.
            Assert.Equal(0, bag.Get<int>("missing"));
            // A stored int read as long throws InvalidCastException instead of being converted.
            Assert.Throws<InvalidCastException>(() => bag.Get<long>("count"));
        }

        [Fact]
        public void BagWithoutOwnerReportsItself()
        {
            // With a null owner, the bag reports itself as the sender.
            var bag = new PropertyBag(null);
            object reported = null;
            bag.PropertyChanged += (sender, args) => reported = sender;
            bag.Set("a", "b");
            Assert.Same(bag, reported);
        }
    }
}
