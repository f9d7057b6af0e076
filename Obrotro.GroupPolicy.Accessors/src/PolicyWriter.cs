using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// Writes policy settings defined by a <see cref="PolicySettingsBase"/> directly to the registry policy storage area.
    /// </summary>
    public static class PolicyWriter
    {
        #region Constants

        /// <summary>
        /// Session records sit under this machine key: one DWORD value per session, named by the
        /// session GUID in braces and holding the session ID. Write and delete build the same name,
        /// so they meet.
        /// </summary>
        private const string g_ctxSessionKey = @"Software\Obrotro\Ica\Session\CtxSessions";
        private const int ERROR_SUCCESS = 0;

        #endregion
        #region Public interface
        /// <summary>
        /// Writes a policy setting to the local registry 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be written to the session associated with that account."</remarks>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSetting(PolicySettingsBase policySettings, string name, object value)
        {
            // Only the runtime type is used. No state of the instance is read.
            SetSetting(policySettings.GetType(), name, value);
        }
        /// <summary>
        /// Writes a policy setting to the local registry 
        /// </summary>
        /// <typeparam name="T">The derived <see cref="PolicySettingsBase"/> object associated with the current session setting.</typeparam>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be written to the session associated with that account."</remarks>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSetting<T>(string name, object value) where T : PolicySettingsBase
        {
            SetSetting(typeof(T), name, value);
        }
        /// <summary>
        /// Writes a policy setting to the policy settings for the supplied type. 
        /// </summary>
        /// <param name="policySettings">The <see cref="Type"/> (derived from <see cref="PolicySettingsBase"/>) that defines the session policy settings.</param>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be written to the session associated with that account."</remarks>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSetting(Type policySettings, string name, object value)
        {
            // Uses the session of the calling process, so a service writes into its own session's
            // area, not a user's.
            SetSetting(policySettings, Process.GetCurrentProcess().SessionId, name, value);
        }

        /// <summary>
        /// Writes a policy setting to the policy settings for the supplied type. 
        /// </summary>
        /// <param name="policySettings">The <see cref="Type"/> (derived from <see cref="PolicySettingsBase"/>) that defines the session policy settings.</param>
        /// <param name="sessionId">The session ID to use when writing the policy setting.</param>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSetting(Type policySettings, int sessionId, string name, object value)
        {
            // Throws ArgumentException when no property matches. An exact-case match is tried
            // first, then a case-insensitive one.
            var prop = GetInfo(policySettings, name);
            // A property can exist without [PolicySetting]. Such a property has no registry
            // location to write to.
            var attr = GetAttribute(prop);
            if (attr == null)
                throw new ArgumentException("Could not find [PolicySetting] on: " + prop.DeclaringType.Name + "." + prop.Name, "name");

            // The key is per session, and the value name comes from the attribute, not from the
            // property name.
            WriteToRegistry(prop, attr.FullPath(sessionId), attr.Value, value);
        }

        /// <summary>
        /// Writes a policy setting to the local registry 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be written to the session associated with that account."</remarks>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSettingLocalDefault(PolicySettingsBase policySettings, string name, object value)
        {
            SetSettingLocalDefault(policySettings.GetType(), name, value);
        }
        /// <summary>
        /// Writes a policy setting to the local registry 
        /// </summary>
        /// <typeparam name="T">The derived <see cref="PolicySettingsBase"/> object associated with the current session setting.</typeparam>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be written to the session associated with that account."</remarks>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSettingLocalDefault<T>(string name, object value) where T : PolicySettingsBase
        {
            SetSettingLocalDefault(typeof(T), name, value);
        }
        /// <summary>
        /// Writes a policy setting to the local default policy storage area for the supplied type. 
        /// </summary>
        /// <param name="policySettings">The <see cref="Type"/> (derived from <see cref="PolicySettingsBase"/>) that defines the session policy settings.</param>
        /// <param name="name">The Policy Setting <see cref="System.ComponentModel.DisplayNameAttribute"/> to retrieve.</param>
        /// <param name="value">The value of the policy setting</param>
        /// <exception cref="System.ArgumentException">If the setting ('name') provided cannot be found.</exception>
        /// <exception cref="System.InvalidCastException">If the value provided does not match the session setting property type.</exception>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void SetSettingLocalDefault(Type policySettings, string name, object value)
        {
            var prop = GetInfo(policySettings, name);
            var attr = GetAttribute(prop);
            if (attr == null)
            {
                Tracer.Accessors.Error("Could not find [PolicySetting] on: {0}.{1}", prop.DeclaringType.Name, prop.Name);
                throw new ArgumentException("Could not find [PolicySetting] on: " + prop.DeclaringType.Name + "." + prop.Name, "name");
            }

            // Same write as the session form, but to the local default key, which does not depend
            // on any session.
            WriteToRegistry(prop, attr.LocalDefaultPath, attr.Value, value);
        }

        /// <summary>
        /// Cleans the registry (deletion of the policy values and of the keys left empty) for the supplied PolicySettings object. 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be cleaned from the session associated with that account."</remarks>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void CleanRegistry(PolicySettingsBase policySettings)
        {
            CleanRegistry(policySettings.GetType());
        }
        /// <summary>
        /// Cleans the registry (deletion of the policy values and of the keys left empty) for the supplied PolicySettings object. 
        /// </summary>
        /// <typeparam name="T">The derived <see cref="PolicySettingsBase"/> object associated with the current session setting.</typeparam>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be cleaned from the session associated with that account."</remarks>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void CleanRegistry<T>() where T : PolicySettingsBase
        {
            CleanRegistry(typeof(T));
        }
        /// <summary>
        /// Cleans the registry (deletion of the policy values and of the keys left empty) for the supplied PolicySettings object. 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be cleaned from the session associated with that account."</remarks>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void CleanRegistry(Type policySettings)
        {
            CleanRegistry(policySettings, Process.GetCurrentProcess().SessionId);
        }
        /// <summary>
        /// Cleans the registry (deletion of the policy values and of the keys left empty) for the supplied PolicySettings object. 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <param name="sessionId">The session ID whose policy settings are cleaned.</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be cleaned from the session associated with that account."</remarks>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to modify the appropriate registry areas.</exception>
        public static void CleanRegistry(Type policySettings, int sessionId)
        {
            // Only public instance properties that carry [PolicySetting] are cleaned. Everything
            // else is skipped.
            foreach (var prop in policySettings.GetProperties( BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty))
            {
                var attr = GetAttribute(prop);
                if (attr == null)
                    continue;

                // The session area is cleaned first. The local default is left alone when the
                // attribute suppresses it.
                DeleteValueAndEmptyKeys(attr.Value, attr.FullPath(sessionId));

                if (attr.SuppressLocalDefault)
                    continue;

                DeleteValueAndEmptyKeys(attr.Value, attr.LocalDefaultPath);
            }
        }

        /// <summary>
        /// Deletes one value, then walks up the path deleting each key left with no values and no
        /// subkeys. It stops at the first key that still holds something, or at any failed open or
        /// delete. Those failures are silent, but a failed key query throws IOException.
        /// </summary>
        private static void DeleteValueAndEmptyKeys(string valueName, string path)
        {
            // QueryValue lets HasChildren query the key, and SetValue lets the value be deleted.
            // The 64-bit view matches WriteToRegistry, so a 32-bit process cleans the same keys it
            // wrote.
            var access = RegistryAccess.QueryValue | RegistryAccess.SetValue | RegistryAccess.EnumerateSubKey | RegistryAccess.Wow64_64Key;
            
            RegistryHandle key;
            var rv = NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, path, 0, access, out key);
            // A missing key means there is nothing to clean.
            if (rv != ERROR_SUCCESS)
                return;
            try
            {
                rv = NativeMethods.RegDeleteValue(key, valueName);
                // When the value cannot be deleted, for example because it is absent, even empty
                // keys are kept.
                if (rv != ERROR_SUCCESS)
                    return;

            while (!HasChildren(key))
            {
                // The handle is closed before the open below overwrites `key`, so it is not lost.
                key.Close();
                // Example: "Software\Policies\A\B" splits into four parts. The parent path becomes
                // "Software\Policies\A" and the child to delete is "B".
                var keys = path.Split(new [] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                path = String.Join("\\", keys, 0, keys.Length - 1);

                // The parent stays open, and the next loop test checks whether deleting the child
                // emptied it too.
                rv = NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, path, 0, access, out key);
                if (rv != ERROR_SUCCESS)
                    return;

                try
                {
                    // The 64-bit view keeps the delete in the same view as the open. Where
                    // advapi32 lacks this export, the older call without a view argument is used
                    // instead.
                    rv = NativeMethods.RegDeleteKeyEx(key, keys.Last(), RegistryAccess.Wow64_64Key, 0);
                }
                catch (EntryPointNotFoundException)
                {
                    rv = NativeMethods.RegDeleteKey(key, keys.Last());
                }

                // A failed delete ends the walk and leaves the ancestors in place.
                if (rv != ERROR_SUCCESS)
                    return;
            }
            }
            finally
            {
                // The loop may have closed `key`, or a failed open may have left it invalid.
                // Closing only a live handle avoids a double close.
                if (key.IsInvalid == false && key.IsClosed == false)
                    key.Close();
            }
        }

        /// <summary>
        /// True when the key holds any subkey or any value. A failed query throws IOException
        /// rather than guessing.
        /// </summary>
        private static bool HasChildren(RegistryHandle key)
        {
            // No class name is asked for: a null buffer with a length of 0.
            StringBuilder keyName = null;
            uint cchName = 0;
            uint subKeys, subKeyNameMaxLen, subKeyClassMaxLen, values, valueNameMaxLen, valueDataMaxLen, securityDescriptor;
            var rv = NativeMethods.RegQueryInfoKey(key, keyName, ref cchName, IntPtr.Zero, out subKeys, out subKeyNameMaxLen, out subKeyClassMaxLen,
                                 out values, out valueNameMaxLen, out valueDataMaxLen, out securityDescriptor, IntPtr.Zero);
            if (rv != ERROR_SUCCESS)
                throw new IOException("RegQueryInfoKey error: " + rv);
            return subKeys != 0 || values != 0;
        }


        /// <summary>
        /// Prompts the policy settings object to do a re-read of the policy storage area. 
        /// </summary>
        /// <param name="policySettings">A policy settings object bound to the current session.</param>
        /// <remarks> If you are running as SYSTEM or some other account, the policy settings will be read from the session associated with that account."</remarks>
        /// <exception cref="System.UnauthorizedAccessException">If the current user does not have access to read from the appropriate registry areas.</exception>
        public static void RereadSettings(PolicySettingsBase policySettings)
        {
            policySettings.RereadSettings();
        }

        /// <summary>
        /// Writes out the session key registry entry.
        /// </summary>
        public static void WriteSessionKey(Guid sessionKey, int sessionId)
        {
            // Guid.Empty cannot name a session record, so it is rejected as if null.
            if (sessionKey == Guid.Empty)
                throw new ArgumentNullException("sessionKey");

            // Creates the parent key if missing. Only SetValue access is needed to write the
            // record.
            var rv = NativeMethods.RegCreateKeyEx(RegistryHandle.LocalMachine, g_ctxSessionKey, 0, null, 0, RegistryAccess.SetValue | RegistryAccess.Wow64_64Key, IntPtr.Zero, out var hKey, out var _);
            if (rv != ERROR_SUCCESS || hKey.IsInvalid)
                throw new IOException("RegCreateKeyEx error: " + rv);
            try
            {
                // REG_DWORD is little-endian, as is BitConverter on Windows. Example: session 3
                // gives bytes 03 00 00 00.
                var data = BitConverter.GetBytes(sessionId);
                // Format "B" writes the GUID in lowercase hex with hyphens inside braces.
                // DeleteSessionKey must use the same format.
                rv = NativeMethods.RegSetValueEx(hKey, sessionKey.ToString("B"), 0, RegistryValueKind.DWord, data, data.Length);
                if (rv != ERROR_SUCCESS)
                    throw new IOException("RegSetValueEx error: " + rv);
            }
            finally
            {
                hKey?.Dispose();
            }
        }

        /// <summary>
        /// Deletes the session key registry entry.
        /// </summary>
        public static void DeleteSessionKey(Guid sessionKey)
        {
            if (sessionKey == Guid.Empty)
                throw new ArgumentNullException("sessionKey");

            RegistryHandle hKey = null;
            var rv = NativeMethods.RegOpenKeyEx(RegistryHandle.LocalMachine, g_ctxSessionKey, 0, RegistryAccess.SetValue | RegistryAccess.Wow64_64Key, out hKey);
            // Access denied (Win32 error 5) surfaces as UnauthorizedAccessException. Other open
            // failures reach the invalid-handle check below.
            CheckResult(rv);
            if (hKey == null || hKey.IsInvalid)
                throw new ArgumentException(@"Could not open key Software\Obrotro\Ica\Session\CtxSessions", "sessionKey");
            using (hKey)
            {
                rv = NativeMethods.RegDeleteValue(hKey, sessionKey.ToString("B"));
                // A failed delete, including a value that does not exist, is ignored.
                if (rv != ERROR_SUCCESS)
                    return;
            }
        }

        private static void CheckResult(int result)
        {
            // Other codes do not throw here.
            if (result == NativeMethods.ERROR_ACCESS_DENIED)
                throw new UnauthorizedAccessException();
        }
        #endregion

        private static PropertyInfo GetInfo(Type type, string name)
        {
            // The exact-case lookup comes first, so a property whose name matches exactly wins
            // over case-insensitive matches.
            var info = type.GetProperty(name);
            if (info != null)
                return info;

            foreach (var prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty))
            {
                if (prop.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return prop;
            }

            throw new ArgumentException("Could not find property: " + type.Name + "." + name, "name");
        }

        private static PolicySettingsBase.PolicySettingAttribute GetAttribute(PropertyInfo prop)
        {
            var attrs = prop.GetCustomAttributes(typeof (PolicySettingsBase.PolicySettingAttribute), false);
            // Returns null rather than throwing, so each caller decides whether a missing
            // attribute is an error. Only the first attribute is used.
            if (attrs.Length == 0)
                return null;
            return (PolicySettingsBase.PolicySettingAttribute)attrs[0];
        }

        private static void WriteToRegistry(PropertyInfo prop, string keyPath, string valueName, object value)
        {
            // Creates every missing key on the path, so writing never fails just because the key
            // is new.
            var rv = NativeMethods.RegCreateKeyEx(RegistryHandle.LocalMachine, keyPath, 0, null, 0, RegistryAccess.SetValue | RegistryAccess.Wow64_64Key, IntPtr.Zero, out var hKey, out var _);
            if (rv != ERROR_SUCCESS || hKey.IsInvalid)
                throw new IOException("RegCreateKeyEx error: " + rv);
            RegistryValueKind type;
            byte[] data;
            try
            {
                // The property type, not the runtime type of `value`, picks the registry type. A
                // value that does not fit throws InvalidCastException before anything is written.
                if (prop.PropertyType == typeof(String))
                {
                    type = RegistryValueKind.String;
                    // UTF-16 with no terminator is written. Example: "ab" gives 4 bytes. A null
                    // string throws before the write.
                    data = Encoding.Unicode.GetBytes((string)value);
                }
                else if (typeof(IEnumerable<string>).IsAssignableFrom(prop.PropertyType))
                {
                    type = RegistryValueKind.MultiString;
                    // REG_MULTI_SZ ends each string with NUL and closes the list with one more.
                    // Example: {"a","b"} becomes "a\0b\0\0", which is 10 bytes. An empty list
                    // becomes "\0\0", which is 4 bytes.
                    data = Encoding.Unicode.GetBytes(string.Join("\0", ((IEnumerable<string>)value).ToArray()) + "\0\0");
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    type = RegistryValueKind.DWord;
                    // true is stored as 1 and false as 0.
                    data = BitConverter.GetBytes((bool)value ? 1 : 0);
                }
                else
                {
                    type = RegistryValueKind.DWord;
                    // Any other type must unbox as int, or an InvalidCastException is raised.
                    // Example: 5 gives bytes 05 00 00 00.
                    data = BitConverter.GetBytes((int)value);
                }
                rv = NativeMethods.RegSetValueEx(hKey, valueName, 0, type, data, data.Length);
                if (rv != ERROR_SUCCESS)
                    throw new IOException("RegSetValueEx error: " + rv);
            }
            finally
            {
                hKey?.Dispose();
            }
        }
    }
}
