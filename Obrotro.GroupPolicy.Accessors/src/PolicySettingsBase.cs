namespace Obrotro.GroupPolicy.Accessors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Threading;
    using Microsoft.Win32;

    /// <summary>
    /// Base class for policy accessors.
    /// </summary>
    public abstract class PolicySettingsBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Information about a policy setting.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        protected internal sealed class PolicySettingAttribute : Attribute
        {
            private string _path;
            private string _value;
            private string _basePath = @"Software\Policies\Obrotro\";

            /// <summary>
            /// Initializes a new instance of the <see cref="PolicySettingAttribute"/> class.
            /// </summary>
            public PolicySettingAttribute()
            {
                // With errors suppressed, a failed read falls back to the setting's default
                // instead of throwing.
                SuppressErrors = true;
            }

            /// <summary>
            /// Gets or sets the registry phase in which the setting appears.
            /// </summary>
            public Phase Phase
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the registry path for this setting.
            /// </summary>
            public string Path
            {
                get
                {
                    return _path;
                }

                set
                {
                    if (value == null)
                    {
                        // A null path is stored as empty, so a Machine-phase FullPath is then just
                        // the base path.
                        value = string.Empty;
                    }

                    if (value.Length > 255)
                    {
                        throw new ArgumentException("Maximum length for a registry key is 255 characters");
                    }

                    _path = value;
                }
            }

            /// <summary>
            /// Gets or sets the registry value name.
            /// </summary>
            public string Value
            {
                get
                {
                    return _value;
                }

                set
                {
                    // Value is required, because every registry query names it directly.
                    if (string.IsNullOrEmpty(value))
                    {
                        throw new ArgumentNullException("value");
                    }

                    if (value.Length > 16383)
                    {
                        throw new ArgumentException("Maximum length for a registry value is 16k characters");
                    }

                    _value = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether to suppress errors when searching for policy settings.  Defaults to true
            /// </summary>
            public bool SuppressErrors
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether to skip the local default values when the policy setting is missing. True means the local defaults are not read. Note this is independent of the Caching setting.
            /// </summary>
            public bool SuppressLocalDefault
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the default value for this policy.
            /// </summary>
            public object Default
            {
                get;
                set;
            }

            public string BasePath
            {
                get
                {
                    return _basePath;
                }

                set
                {
                    _basePath = value;
                    // Keeps the trailing backslash that FullPath relies on when it appends the
                    // session number or Path. For example, "A\B" becomes "A\B\".
                    if (!_basePath.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                    {
                        _basePath += '\\';
                    }
                }
            }

            /// <summary>
            /// Converts a data value from the type read from the registry to the type the setting property uses.
            /// </summary>
            /// <typeparam name="T">The type of the setting.</typeparam>
            /// <param name="defaultValue">The default value to return if the setting is not found in the registry.</param>
            /// <param name="SessionID">The Session ID used as part of registry path for session/user phase policies</param>
            /// <param name="policyResult">Where the setting came from</param>
            /// <returns>The converted value or the default if the setting wasn't found in the registry.</returns>
            internal T ReadFromRegistry<T>(T defaultValue, int SessionID, out PolicyResult policyResult)
            {
                Tracer.Accessors.Entry(Accessibility.Public, "PolicySettingAttribute", "ReadFromRegistry");
                Tracer.Accessors.Info("PolicySettingAttribute::ReadFromRegistry: defaultValue = {0}, SessionID= {1}", defaultValue, SessionID);
                // Starts as EnabledGpo and is lowered to Local or Default as each source turns out
                // to be missing.
                policyResult = PolicyResult.EnabledGpo;

                // OpenKey returns null both when the key is missing and when the key lacks this
                // value, so the fallback is per value. A policy key that holds other values still
                // falls back to the local default for this one.
                RegistryHandle key = OpenKey(FullPath(SessionID));
                Tracer.Accessors.Info("PolicySettingAttribute::ReadFromRegistry: key = {0}, SuppressLocalDefault", key, SuppressLocalDefault);

                //  Try to read the local settings if the policy settings are missing.
                //  If we are supressing local defaults (e.g., VDCS mode), don't look there.
                if (key == null && !SuppressLocalDefault)
                {
                    policyResult = PolicyResult.Local;
                    key = OpenKey(LocalDefaultPath);
                }

                Tracer.Accessors.Info("PolicySettingAttribute::ReadFromRegistry: key = {0}", key);

                // Return the default value if the registry value does not exist
                if (key == null)
                {
                    policyResult = PolicyResult.Default;
                    Tracer.Accessors.Exit(Accessibility.Public, "PolicySettingAttribute", "ReadFromRegistry, key == null");
                    return defaultValue;
                }

                using (key)
                {
                    // get the size of the setting, then actually query it
                    uint valueSize = 0;
                    RegistryValueKind type;
                    // This first call passes no buffer, to learn the value's type and size.
                    // CheckResult throws only on access denied; other status codes are not
                    // examined here.
                    CheckResult(NativeMethods.RegQueryValueEx(key, Value, IntPtr.Zero, out type, null, ref valueSize));
                    Tracer.Accessors.Info("PolicySettingAttribute::ReadFromRegistry: type = {0}", type);

                    // Return the default value if a value of type None
                    // RegistryValueKind.None means uninitialized (e.g., just a key and no actual value in it.)
                    if (type == RegistryValueKind.None)
                    {
                        policyResult = PolicyResult.Default;
                        Tracer.Accessors.Exit(Accessibility.Public, "PolicySettingAttribute", "ReadFromRegistry, type == Unknown");
                        return defaultValue;
                    }

                    // Actually read the value from the registry.
                    byte[] buffer = new byte[valueSize];
                    // The second call fills a buffer of the size reported by the first.
                    CheckResult(NativeMethods.RegQueryValueEx(key, Value, IntPtr.Zero, out type, buffer, ref valueSize));

                    // Convert the value to the type in the attribute.
                    Tracer.Accessors.Exit(Accessibility.Public, "PolicySettingAttribute", "ReadFromRegistry");

                    // The unboxing cast needs T to match the converted type exactly: DWORD gives
                    // int, QWORD gives long, string kinds give string, multi-string gives
                    // string[], and anything else gives byte[]. A mismatch throws
                    // InvalidCastException.
                    return (T)Convert(type, buffer);
                }
            }

            private RegistryHandle OpenKey(string path)
            {
                RegistryHandle key;
                // Always opens under HKLM in the 64-bit view, with query access only.
                CheckResult(NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, path, 0, RegistryAccess.QueryValue | RegistryAccess.Wow64_64Key, out key));
                if (key == null || key.IsInvalid)
                {
                    return null;
                }
                
                // make sure the value exists in the key
                uint valueSize = 0;
                RegistryValueKind type;
                int result = NativeMethods.RegQueryValueEx(key, Value, IntPtr.Zero, out type, null, ref valueSize);
                CheckResult(result);
                // A key without this value counts as missing, and its handle is closed before
                // returning.
                if (result == NativeMethods.ERROR_FILE_NOT_FOUND)
                {
                    key.Close();
                    return null;
                }

                return key;
            }

            internal string FullPath()
            {
                // Uses the session of the current process.
                return FullPath(Process.GetCurrentProcess().SessionId);
            }

            /// <summary>
            /// Example with BasePath "A\", Path "P" and session 3: Machine gives "A\P", Session
            /// gives "A\3\Connection\P", and User gives "A\3\User\P".
            /// </summary>
            internal string FullPath(int sessionId)
            {
                switch (Phase)
                {
                    case Phase.Machine:
                        return BasePath + Path;
                    case Phase.Session:
                        return BasePath + sessionId + @"\Connection\" + Path;
                    case Phase.User:
                        return BasePath + sessionId + @"\User\" + Path;
                    default:
                        // Phase.None is the enum's default value, so an attribute that never sets
                        // Phase throws here when it is read.
                        throw new InvalidOperationException();
                }
            }

            internal string LocalDefaultPath
            {
                get
                {
                    // The local default path ignores Phase and session, so all sessions and users
                    // share one default per setting.
                    return @"Software\Obrotro\GroupPolicy\Defaults\" + Path;
                }
            }

            /// <summary>
            /// Converts a value from the registry to the type used by the setting.
            /// </summary>
            /// <param name="type">The registry type.</param>
            /// <param name="data">The registry value.</param>
            /// <returns>The converted data.</returns>
            private static object Convert(RegistryValueKind type, byte[] data)
            {
                switch (type)
                {
                    // Registry Strings are unicode format
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        // Registry strings are UTF-16 and may carry a trailing NUL, which would
                        // otherwise stay in the string.
                        return System.Text.Encoding.Unicode.GetString(data).TrimEnd(new char[] { '\0' });

                    case RegistryValueKind.DWord:
                        // Reads 4 bytes in little-endian order; shorter data throws.
                        return BitConverter.ToInt32(data, 0);

                    case RegistryValueKind.QWord:
                        return BitConverter.ToInt64(data, 0);

                    case RegistryValueKind.MultiString:
                        // The last 4 bytes are the two UTF-16 NULs that end the last string and
                        // the list. Example: "a\0b\0\0" is 10 bytes; dropping 4 leaves "a\0b",
                        // which splits into {"a","b"}. Data shorter than 4 bytes makes GetString
                        // throw.
                        return System.Text.Encoding.Unicode.GetString(data, 0, data.Length - 4).Split(new char[] { '\0' });
                        

                    default:
                        return data;
                }
            }

            /// <summary>
            /// Only access denied becomes an exception. Every other status, including not found, is
            /// left for the caller to test.
            /// </summary>
            private static void CheckResult(int result)
            {
                if (result == NativeMethods.ERROR_ACCESS_DENIED)
                {
                    throw new UnauthorizedAccessException();
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "settings need to be visible.")]
        internal class PolicyLock: IDisposable
        {
            /// <summary>
            /// Zero means the lock for that phase is not held.
            /// </summary>
            IntPtr userHandle = IntPtr.Zero;
            IntPtr machineHandle = IntPtr.Zero;

            public PolicyLock(params PolicySettingsBase.Phase[] phases)
            {
                Tracer.Accessors.Entry(Accessibility.Public, "PolicySettingsBase", "PolicyLock");

                // The user lock is taken before the machine lock and released after it, so the two
                // always nest in the same order.
                if (phases.Any(p => p == PolicySettingsBase.Phase.User))
                {
                    Tracer.Accessors.Info("PolicySettingsBase::PolicyLock Phase.User, acquring lock");
                    // false asks for the user policy section, and true (below) for the machine
                    // one. The call waits while policy is being applied.
                    userHandle = NativeMethods.EnterCriticalPolicySection(false);

                    Tracer.Accessors.Info("PolicySettingsBase::PolicyLock Phase.User, got lock");

                    // Zero means the section was not entered; the last Win32 error becomes the
                    // exception's error code.
                    if (userHandle == IntPtr.Zero)
                    {
                        Tracer.Accessors.Error("Failed to acquire user policy lock", Marshal.GetLastWin32Error());
                        throw new COMException("Failed to acquire user policy lock", Marshal.GetLastWin32Error());
                    }
                }

                if (phases.Any(p => p == PolicySettingsBase.Phase.Machine))
                {
                    Tracer.Accessors.Info("PolicySettingsBase::PolicyLock Phase.Machine, acquring lock");
                    machineHandle = NativeMethods.EnterCriticalPolicySection(true);

                    Tracer.Accessors.Info("PolicySettingsBase::PolicyLock Phase.Machine, got lock");
                    if (machineHandle == IntPtr.Zero)
                    {
                        int error = Marshal.GetLastWin32Error();
                        Tracer.Accessors.Error("Failed to acquire machine policy lock", error);
                        // No caller gets this object to dispose, so the user section taken above
                        // is released here.
                        Dispose();
                        throw new COMException("Failed to acquire machine policy lock", error);
                    }
                }

                Tracer.Accessors.Exit(Accessibility.Public, "PolicySettingsBase", "PolicyLock");
            }

            protected virtual void Dispose(bool disposing)
            {
                Tracer.Accessors.Entry(Accessibility.Public, "PolicySettingsBase", "Dispose");
                if (machineHandle != IntPtr.Zero)
                {
                    // A failed release is only traced, so Dispose does not throw for it.
                    if (NativeMethods.LeaveCriticalPolicySection(machineHandle) == false)
                    {
                        Tracer.Accessors.Error("GroupPolicy.Accessors: LeaveCriticalPolicySection failed: " + Marshal.GetLastWin32Error());
                    }
                }
                if (userHandle != IntPtr.Zero)
                {
                    if (NativeMethods.LeaveCriticalPolicySection(userHandle) == false)
                    {
                        Tracer.Accessors.Error("GroupPolicy.Accessors: LeaveCriticalPolicySection failed: " + Marshal.GetLastWin32Error());                       
                    }
                }
                Tracer.Accessors.Exit(Accessibility.Public, "PolicySettingsBase", "Dispose");
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Releases any held section if Dispose was never called.
            /// </summary>
            ~PolicyLock()
            {
                Dispose(false);
            }
        }

        protected internal enum Phase
        {
            /// <summary>
            /// This is not a valid phase for reading; FullPath throws for it.
            /// </summary>
            None,

            /// <summary>
            /// This setting applies to the whole machine.
            /// </summary>
            Machine,

            /// <summary>
            /// This setting can be set per-session.
            /// </summary>
            Session,

            /// <summary>
            /// This setting can be set per-user.
            /// </summary>
            User
        }

        private const string g_ctxSessionKey = @"Software\Obrotro\Ica\Session\CtxSessions";
        private const string g_ctxSessionParam = @"Software\Obrotro\Ica\Session\";

        private EventHandler<PropertyChangeCompletedEventArgs> _propertyChangeCompleted;
        private EventWaitHandle _exitHandle;
        private Thread _updateThread;

        private Guid _explicitSessionKey;

        private bool _disposed;

        /// <summary>
        /// Gets or sets the Session ID of the session we are interested in settings for.
        /// 
        /// NULL means look at the session we are in (generally set this when reading settings on behalf of another process)
        /// </summary>
        protected int? ExplicitSession
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the key of the session we are interested in settings for.
        /// 
        /// Look for an explicit session using the session handle itself
        /// 
        /// </summary>
        protected Guid ExplicitSessionKey
        {
            get
            {
                return _explicitSessionKey;
            }

            set
            {
                _explicitSessionKey = value;
                // Resolves the ID from the registry right away. Guid.Empty or an unknown key
                // throws here, and ExplicitSession then keeps its old value.
                ExplicitSession = ConvertToSessionId(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether locking is in effect.
        /// </summary>
        protected LockSetting Locking
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether caching is in effect.
        /// </summary>
        protected CacheSetting Caching
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the settings from the policy store.
        /// </summary>
        public void RereadSettings()
        {
            // Without caching there is nothing stored to refresh.
            if (Caching == CacheSetting.No)
            {
                return;
            }

            PolicyLock policyLock = null;
            try
            {
                if (Locking == LockSetting.Yes)
                {
                    // One lock over every phase is held for the whole reread.
                    policyLock = new PolicyLock(_phases.ToArray());
                }
                if (_phases.Contains(Phase.Machine))
                {
                    RereadSettings(true);
                }
                if (_phases.Contains(Phase.User))
                {
                    RereadSettings(false);
                }
                // Fires PropertyChangeCompleted only if names were recorded since the last time it
                // fired.
                OnSettingsChanged();
            }
            finally
            {
                if (policyLock != null)
                {
                    policyLock.Dispose();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Handlers are attached to the ActualSettings bag, so they see changes made to the
                // cache.
                ActualSettings.PropertyChanged += value;
            }

            remove
            {
                ActualSettings.PropertyChanged -= value;
            }
        }

        public event EventHandler<PropertyChangeCompletedEventArgs> PropertyChangeCompleted
        {
            add
            {
                // Lock-free add: the swap succeeds only if no other thread replaced the delegate
                // since it was read. Otherwise it retries with the newer delegate.
                EventHandler<PropertyChangeCompletedEventArgs> last, current = _propertyChangeCompleted;
                do
                {
                    last = current;
                    EventHandler<PropertyChangeCompletedEventArgs> combined = (EventHandler<PropertyChangeCompletedEventArgs>)Delegate.Combine(last, value);
                    current = Interlocked.CompareExchange(ref _propertyChangeCompleted, combined, last);
                } while (current != last);
            }

            remove
            {
                EventHandler<PropertyChangeCompletedEventArgs> last, current = _propertyChangeCompleted;
                do
                {
                    last = current;
                    EventHandler<PropertyChangeCompletedEventArgs> combined = (EventHandler<PropertyChangeCompletedEventArgs>)Delegate.Remove(last, value);
                    current = Interlocked.CompareExchange(ref _propertyChangeCompleted, combined, last);
                } while (current != last);
            }
        }

        /// <summary>
        /// Gets or sets the information about the settings in a given class.
        /// </summary>
        private Dictionary<string, PolicySettingAttribute> _attributes = new Dictionary<string, PolicySettingAttribute>();

        /// <summary>
        /// Gets or sets the information about the phases to monitor for changes.
        /// </summary>
        private HashSet<Phase> _phases = new HashSet<Phase>();

        /// <summary>
        /// Gets or sets the list of properties in the temporary settings added in this cycle.
        /// </summary>
        private List<string> _changedProperties = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PolicySettingsBase"/> class.
        /// </summary>
        protected PolicySettingsBase()
        {
            // Both bags must exist before ReadDefaults fills DefaultSettings. GetType() there
            // returns the derived type, so its attributed properties are found even though the
            // derived constructor has not run yet.
            ActualSettings = new PropertyBag(this);
            DefaultSettings = new PropertyBag(this);
            ReadDefaults();
        }

        /// <summary>
        /// Initializes the configuration.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected void Init()
        {
            // True only with no explicit session and at least one setting under a
            // Software\Policies base path, which the default BasePath is.
            bool perMachine = !ExplicitSession.HasValue && _attributes.Values.Any(a => a.BasePath.StartsWith(@"Software\Policies", StringComparison.OrdinalIgnoreCase));

            if (Locking == LockSetting.Automatic)
            {
                // Per-machine reads skip the policy lock; every other case locks.
                Locking = perMachine ? LockSetting.No : LockSetting.Yes;
            }

            if (Caching == CacheSetting.Automatic)
            {
                // Since perMachine already requires no explicit session, this gives Preload
                // exactly when perMachine is false. Example: ExplicitSession = 2 gives Locking Yes
                // and Caching Preload, and the preload then turns Caching into Yes.
                Caching = !perMachine || ExplicitSession.HasValue ? CacheSetting.Preload : CacheSetting.Yes;
            }

            PreloadSettings();
            // Checked after PreloadSettings because a successful preload turns Preload into Yes.
            // The change recorder is attached only once the preload has filled the cache.
            if (Caching == CacheSetting.Yes)
            {
                this.PropertyChanged += (sender, args) => { _changedProperties.Add(args.PropertyName); };
            }
        }

        /// <summary>
        /// Reads a setting from configuration storage.
        /// </summary>
        /// <typeparam name="T">The type of the setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <returns>The setting's value.</returns>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected T FindSetting<T>(string name)
        {
            PolicyResult result = PolicyResult.Cache;
            return FindSettingWithResult<T>(name, out result);
        }

        /// <summary>
        /// Reads a setting from configuration storage.
        /// </summary>
        /// <typeparam name="T">The type of the setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <param name="policyResult">Identifies which registry key the setting came from. 'result==PolicyResult.EnabledGpo' means the value came from the specified policy. 'result==PolicyResult.Local' means the value was read from \Software\Obrotro\GroupPolicy\Defaults and the policy was not found, 'result==PolicyResult.Cache' means the value was read from the cache</param>
        /// <returns>The setting's value.</returns>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected T FindSettingWithResultTemp<T>(string name, out PolicyResult policyResult)
        {
            // Cached values are used only once Caching is Yes. Before Init, or with caching off,
            // every call reads the registry.
            if (Caching == CacheSetting.Yes && ActualSettings.ContainsKey(name))
            {
                policyResult = PolicyResult.Cache;
                return ActualSettings.Get<T>(name);
            }

            // An unknown name throws KeyNotFoundException here, outside the try, so SuppressErrors
            // does not apply to it.
            PolicySettingAttribute attr = _attributes[name];
            PolicyLock policyLock = null;
            try
            {
                if (Locking == LockSetting.Yes)
                {
                    // PolicyLock takes only User and Machine locks, so a Session-phase setting is
                    // read without any lock.
                    policyLock = new PolicyLock(attr.Phase);
                }
                T value = ReadFromRegistry<T>(name, attr, out policyResult);
                if (Caching == CacheSetting.Yes)
                {
                    // The first read fills the cache, so later calls return from the check above
                    // until the listener refreshes the value.
                    ActualSettings.Set(name, value, false);
                }

                return value;
            }
            catch (Exception ex)
            {
                Tracer.Accessors.Error("GroupPolicy.Accessors: Error reading: {0} {1}", name, ex.ToString());
                // With SuppressErrors, which is the default, any read failure yields the default
                // value. That default is not cached, so the next call tries the registry again.
                if (!attr.SuppressErrors)
                {
                    throw;
                }

                policyResult = PolicyResult.Default;
                return DefaultSettings.Get<T>(name);
            }
            finally
            {
                if (policyLock != null)
                {
                    policyLock.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads a setting from configuration storage.
        /// </summary>
        /// <typeparam name="T">The type of the setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <param name="policyResult">Identifies which registry key the setting came from. 'result==PolicyResult.EnabledGpo' means the value came from the specified policy. 'result==PolicyResult.Local' means the value was read from \Software\Obrotro\GroupPolicy\Defaults and the policy was not found, 'result==PolicyResult.Cache' means the value was read from the cache</param>
        /// <returns>The setting's value.</returns>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public T FindSettingWithResult<T>(string name, out PolicyResult policyResult)
        {
            // The session check runs after the read, so a read through a session ID that now
            // belongs to another session throws instead of returning its value.
            T value = FindSettingWithResultTemp<T>(name, out policyResult);

            // Check that the session is valid

            if (ExplicitSessionKey != Guid.Empty)
            {
                if (ExplicitSession.HasValue)
                {
                    // Comparing the stored key with the one now registered for the ID tells
                    // whether the ID still refers to the same session.
                    if (ReadSessionKeyFromSessionId(ExplicitSession.Value) != ExplicitSessionKey)
                    {
                        throw new InvalidOperationException("The Session is no longer valid");
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Gets or sets the default settings values.
        /// </summary>
        protected PropertyBag DefaultSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the actual settings to use.
        /// </summary>
        protected PropertyBag ActualSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the default values for the settings from the backing store.
        /// </summary>
        private void ReadDefaults()
        {
            // Only public instance properties that carry exactly one PolicySettingAttribute become
            // settings. Their phases decide what gets locked and watched.
            foreach (var prop in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty))
            {
                PolicySettingAttribute attr = FindAttribute(prop);
                if (attr != null)
                {
                    _attributes[prop.Name] = attr;
                    _phases.Add(attr.Phase);
                    
                    // Boolean defaults are stored as an int (1 or 0)
                    if (prop.PropertyType != typeof(bool))
                    {
                        DefaultSettings.Set(prop.Name, attr.Default);
                    }
                    else
                    {
                        // DWORD values come back as int, so bool defaults are stored as 1 or 0 to
                        // keep default and registry values the same type. A null Default on a bool
                        // property throws here, inside the constructor.
                        DefaultSettings.Set(prop.Name, ((bool)attr.Default) ? 1 : 0);
                    }
                }
            }
        }

        /// <summary>
        /// Tries to find a policy setting attribute on the given property.
        /// </summary>
        /// <param name="prop">The property to search.</param>
        /// <returns>The found attribute or null if it wasn't found.</returns>
        private static PolicySettingAttribute FindAttribute(PropertyInfo prop)
        {
            object[] attrs = prop.GetCustomAttributes(typeof(PolicySettingAttribute), false);
            if (attrs.Length != 1)
            {
                // Attribute wasn't found
                return null;
            }
            
            return (PolicySettingAttribute)attrs[0];
        }

        /// <summary>
        /// If we are caching settings, pre-load the cache with the current values of the settings.
        /// </summary>
        private void PreloadSettings()
        {
            PolicyResult result = PolicyResult.Cache;
            PolicyLock policyLock = null;
            try
            {
                // Only Preload reads everything up front; the other modes read on demand.
                if (Caching != CacheSetting.Preload)
                {
                    return;
                }

                if (Locking == LockSetting.Yes)
                {
                    policyLock = new PolicyLock(_phases.ToArray());
                }

                foreach (string name in DefaultSettings.Keys)
                {
                    PolicySettingAttribute attr = _attributes[name];
                    // Read as object so that the cache holds the registry's own type.
                    ActualSettings.Set(name, ReadFromRegistry<object>(name, attr, out result), false);
                }

                // From here on the cache answers reads and the listener keeps it current.
                Caching = CacheSetting.Yes;
            }
            finally
            {
                // ListenForUpdates runs even on the early return or when a read throws. It starts
                // the thread only if Caching is Yes, so a failed preload, which leaves Caching at
                // Preload, starts no listener. The inner finally still releases the lock if
                // starting the thread throws.
                try
                {
                    ListenForUpdates();
                }
                finally
                {
                    if (policyLock != null)
                    {
                        policyLock.Dispose();
                    }
                }
            }
        }

        // The only way to get the session ID from the key is to search the list of session keys
        private static int ConvertToSessionId(Guid sessionKey)
        {
            if (sessionKey == Guid.Empty)
            {
                throw new ArgumentNullException("sessionKey");
            }

            RegistryHandle hKey;

            byte[] pbData = new byte[4];

            CheckResult(NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, g_ctxSessionKey, 0,
                    RegistryAccess.QueryValue | RegistryAccess.Wow64_64Key, out hKey));

            if (hKey == null || hKey.IsInvalid)
            {
                // Session no longer exists
                throw new ArgumentException(@"Could not open key Software\Obrotro\Ica\Session\CtxSessions", "sessionKey");
            }

            using (hKey)
            {
                // Get the session ID stored under the session key
                uint cbData = sizeof(int);
                RegistryValueKind dwValueType;

                // size is always 4 bytes
                int result = NativeMethods.RegQueryValueEx(hKey, sessionKey.ToString("B"), IntPtr.Zero, out dwValueType, pbData, ref cbData);
                CheckResult(result);
                if (result == NativeMethods.ERROR_FILE_NOT_FOUND)
                {
                    // Value no longer exists
                    throw new ArgumentException("Could not find value " + sessionKey.ToString("B"), "sessionKey");
                }

                return BitConverter.ToInt32(pbData, 0);
            }
        }

        // Uses the session number to find the session key
        private static Guid ReadSessionKeyFromSessionId(int sessionId)
        {
            RegistryHandle hKey = null;

            // Example: session 5 gives g_ctxSessionParam + "5\Connection\". Invariant culture
            // keeps the digits independent of culture.
            string pszPath = g_ctxSessionParam + sessionId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"\Connection\";
            CheckResult(NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, pszPath, 0,
                    RegistryAccess.QueryValue | RegistryAccess.Wow64_64Key, out hKey));

            if (hKey == null || hKey.IsInvalid)
            {
                // Session no longer exists
                throw new ArgumentException(@"Could not open key Software\Obrotro\Ica\Session\", "sessionId");
            }

            using (hKey)
            {
                // Get CtxSessionKey
                // The size of a braced GUID string with its terminator
                uint cbData = (uint)(Guid.Empty.ToString("B").Length * 2 + 2);
                RegistryValueKind dwValueType;
                byte[] pbData = new byte[cbData];

                int result = NativeMethods.RegQueryValueEx(hKey, "CtxSessionKey", IntPtr.Zero, out dwValueType, pbData, ref cbData);
                CheckResult(result);
                if (result == NativeMethods.ERROR_FILE_NOT_FOUND)
                {
                    // Value no longer exists
                    throw new InvalidOperationException("Could not find value CtxSessionKey");
                }

                string sessionKey = System.Text.Encoding.Unicode.GetString(pbData);
                // A value that is not a GUID string throws FormatException here.
                return new Guid(sessionKey.TrimEnd(new char[] { '\0' }));
            }
        }

        /// <summary>
        /// Rereads all the settings for this instance.
        /// </summary>
        /// <param name="machine">True for machine phase, false for user phase.</param>
        private void RereadSettings(bool machine)
        {
            PolicyResult result = PolicyResult.Cache;
            // The keys are copied first because Set changes the bag while the loop runs.
            var settings = new string[ActualSettings.Keys.Count];

            ActualSettings.Keys.CopyTo(settings, 0);
            foreach (string name in settings)
            {
                var attr = _attributes[name];
                // A machine pass skips User-phase settings, while a user pass rereads every cached
                // setting, Machine and Session ones included. Only names already in ActualSettings
                // are reread.
                if (!machine || attr.Phase != Phase.User)
                {
                    ActualSettings.Set(name, this.ReadFromRegistry<object>(name, attr, out result));
                }
            }
        }

        private static void CheckResult(int result)
        {
            if (result == NativeMethods.ERROR_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
        }

        private T ReadFromRegistry<T>(string name, PolicySettingAttribute attr, out PolicyResult policyResult)
        {
            policyResult = PolicyResult.Cache;
            // With no explicit session, the current process's session is used.
            return attr.ReadFromRegistry<T>(DefaultSettings.Get<T>(name), ExplicitSession.GetValueOrDefault(Process.GetCurrentProcess().SessionId),out policyResult);
        }

        /// <summary>
        /// Registers for notification on the events key.
        /// </summary>
        private void ListenForUpdates()
        {
            // Only a cache that stays current needs the listener, so Preload, No and UseDefault
            // never start it.
            if (Caching != CacheSetting.Yes)
            {
                return;
            }

            _updateThread = new Thread(() =>
                {
                    RegistryHandle sessionKey = null;
                    RegistryHandle machineKey = null;
                    var handles = new List<EventWaitHandle>(2);
                    // Created before WaitUntilEventsKeyExists, whose 30-second waits use it to end
                    // early.
                    _exitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

                    if (_phases.Contains(Phase.Machine))
                    {
                        // This may block, retrying every 30 seconds, until the key exists or the
                        // object is disposed.
                        machineKey = WaitUntilEventsKeyExists(Phase.Machine);
                        if (machineKey != null)
                        {
                            handles.Add(CreateNotificationEvent(machineKey));
                        }
                    }
                    if (_phases.Contains(Phase.User))
                    {
                        sessionKey = WaitUntilEventsKeyExists(Phase.User);
                        if (sessionKey != null)
                        {
                            handles.Add(CreateNotificationEvent(sessionKey));
                        }
                    }

                    // if we're caching something that never change (or disposed) we don't need to do monitoring at all.
                    if (handles.Count == 0)
                    {
                        Tracer.Accessors.Info("GroupPolicy.Accessors: Nothing to monitor, shutting down update thread");
                        return;
                    }

                    // Added last, so the policy events keep the lower indices.
                    handles.Add(_exitHandle); 

                    try
                    {
                        while (!_disposed)
                        {
                            int index = WaitHandle.WaitAny(handles.ToArray());
                            if (handles[index] == _exitHandle)
                            {
                                break;
                            }

                            PolicyLock policyLock = null;
                            try
                            {
                                // The machine event is added to the list first, so index 0 is the
                                // machine event whenever the machine key was opened; otherwise
                                // index 0 is the session event.
                                bool machinePolicy = machineKey != null && index == 0;
                                if (Locking == LockSetting.Yes)
                                {
                                    // Only the phase whose key changed is locked.
                                    policyLock = new PolicyLock(machinePolicy ? Phase.Machine : Phase.User );
                                }

                                RereadSettings(machinePolicy);
                                OnSettingsChanged();

                                var hKey = machinePolicy ? machineKey : sessionKey;
                                // A key handle that has become unusable is replaced by waiting for
                                // the Events key again.
                                if (hKey.IsInvalid || hKey.IsClosed)
                                {
                                    hKey = machinePolicy ? (machineKey = WaitUntilEventsKeyExists(Phase.Machine)) : (sessionKey = WaitUntilEventsKeyExists(Phase.User));
                                }

                                // Null means that disposal or the exit signal ended the wait.
                                if (hKey == null)
                                {
                                    break;
                                }

                                // An asynchronous registration signals its event once, so each
                                // wake-up needs a fresh event and a new registration.
                                ReleaseNotificationEvent(handles[index]);
                                handles[index] = CreateNotificationEvent(hKey);
                            }
                            finally
                            {
                                if (policyLock != null)
                                {
                                    policyLock.Dispose();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.Accessors.Error("GroupPolicy.Accessors: Failure on update thread, no longer listening for policy changes, {0}", ex.ToString());
                    }
                    // The exit handle stays open for Dispose, which closes it once this thread has
                    // ended; the rest are notification events to release.
                    handles.Remove(_exitHandle);

                    foreach (EventWaitHandle handle in handles)
                    {
                        PolicySettingsBase.ReleaseNotificationEvent(handle);
                    }

                    if (sessionKey != null)
                    {
                        sessionKey.Dispose();
                    }

                    if (machineKey != null)
                    {
                        machineKey.Dispose();
                    }
                });

            _updateThread.Name = "Policy Update Listener";
            _updateThread.IsBackground = true;
            _updateThread.Start();
        }

        private RegistryHandle WaitUntilEventsKeyExists(Phase phase)
        {
            // first, wait for the event key to be created
            string path = (phase == Phase.Machine) ? @"Software\Policies\Obrotro\Events" : @"Software\Policies\Obrotro\" + (ExplicitSession.GetValueOrDefault(Process.GetCurrentProcess().SessionId)) + @"\Events";
            while (!_disposed)
            {
                RegistryHandle key;
                int result = NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, path, 0, RegistryAccess.Notify | RegistryAccess.Wow64_64Key, out key);
                if (result == NativeMethods.SUCCESS)
                {
                    return key;
                }

                Tracer.Accessors.Warning("GroupPolicy.Accessors: Failed to open Events key, return code {0}. Will retry ", result);
                // The exit handle is auto-reset, so a signal consumed here ends this wait and
                // returns null to the caller.
                if (_exitHandle.WaitOne(TimeSpan.FromSeconds(30)))
                {
                    break;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Creates a notification event to listen for value changes.
        /// </summary>
        /// <param name="hKey">The handle of the Event key.</param>
        /// <returns>An event that will be set when the value are changed.</returns>
        private static EventWaitHandle CreateNotificationEvent(RegistryHandle hKey)
        {
            var notify = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Watches the values of this key only, not its subkeys. The call returns at once and
            // sets the event on the next change.
            int result = NativeMethods.RegNotifyChangeKeyValue(
                hKey,
                false,
                NotifyFilter.ChangeLastSet,
                notify.SafeWaitHandle,
                true);
            if (result != NativeMethods.SUCCESS)
            {
                Tracer.Accessors.Error("Failed to register for policy updates {0}", result);
                throw new COMException("Failed to register for policy updates", result);
            }

            return notify;
        }

        /// <summary>
        /// Finishes listening for a notification event.
        /// </summary>
        /// <param name="handle">The event that was being listed on.</param>
        private static void ReleaseNotificationEvent(EventWaitHandle handle)
        {
            handle.Close();
        }

        /// <summary>
        /// Fires the 'PropertyChangeCompleted' event.
        /// </summary>
        private void OnSettingsChanged()
        {
            // With no recorded names there is no event, so listeners hear only of actual changes.
            if (_changedProperties.Count == 0)
            {
                return;
            }

            if (_propertyChangeCompleted != null)
            {
                _propertyChangeCompleted(this, new PropertyChangeCompletedEventArgs()
                    {
                        PropertiesChanged = new List<string>(_changedProperties),
                    });
            }

            _changedProperties.Clear();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            // Set first so that the listener's loops see it and stop.
            _disposed = true;

            if(disposing)
            {
                if (_exitHandle != null)
                {
                    // Wakes the listener from WaitAny or from its 30-second wait.
                    _exitHandle.Set();
                }

                if(_updateThread != null)
                {
                    // Blocks until the listener thread ends, which may include waiting for a
                    // reread in progress.
                    _updateThread.Join();
                }

                // Closed only after the listener has ended, whichever way it ended, so neither
                // side uses it closed.
                if (_exitHandle != null)
                {
                    _exitHandle.Close();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PolicySettingsBase()
        {
            // The finalizer does not signal the listener; it is a background thread and does not
            // keep the process alive.
            Dispose(false);
        }
    }
}
