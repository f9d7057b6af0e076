/*
 * Reads and writes named values under two fixed keys in HKEY_LOCAL_MACHINE. Getters open the key
 * read-only and return null for a missing key, an empty name or any exception. Setters open the
 * key writable, create it if it is absent, and swallow every failure in writing the value. One
 * static lock orders the GetValue and SetValue calls across the class, but opening and creating
 * keys happens outside that lock.
 */
using System;
using Microsoft.Win32;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public static class StoreFrontRegistry
    {
        public static readonly string PlatformRegistryKeyPath = @"Software\Obrotro\DeliveryServices";
        public static readonly string AdminRegistryKeyPath = @"Software\Obrotro\DeliveryServicesManagement";
        private static readonly object Lock = new object();

        /// <summary>
        /// OpenSubKey returns null when the key does not exist, and the caller owns the returned
        /// key and must dispose it.
        /// </summary>
        public static RegistryKey GetPlatformKey(bool writeable)
        {
            return Registry.LocalMachine.OpenSubKey(PlatformRegistryKeyPath, writeable);
        }

        public static RegistryKey GetAdministrationKey(bool writeable)
        {
            return Registry.LocalMachine.OpenSubKey(AdminRegistryKeyPath, writeable);
        }

        public static object GetPlatformProperty(string propertyName)
        {
            // The key may be null here; using accepts null, and GetProperty then returns null.
            using (var key = GetPlatformKey(false))
            {
                return GetProperty(key, propertyName);
            }
        }

        public static void SetPlatformProperty(string propertyName, object propertyValue)
        {
            SetProperty(PlatformRegistryKeyPath, propertyName, propertyValue);
        }

        public static object GetAdministrationProperty(string propertyName)
        {
            using (var key = GetAdministrationKey(false))
            {
                return GetProperty(key, propertyName);
            }
        }

        public static void SetAdministrationProperty(string propertyName, object propertyValue)
        {
            SetProperty(AdminRegistryKeyPath, propertyName, propertyValue);
        }

        /// <summary>
        /// Also returns null when the key exists but holds no value of that name, so callers cannot
        /// tell a missing value from a failure.
        /// </summary>
        public static object GetProperty(RegistryKey key, string propertyName)
        {
            try
            {
                if (key != null && !string.IsNullOrEmpty(propertyName))
                {
                    lock (Lock)
                    {
                        return key.GetValue(propertyName);
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // Any exception, such as denied access, is turned into the same null as a missing
                // value.
                return null;
            }
        }

        public static void SetProperty(string keyPath, string propertyName, object propertyValue)
        {
            // An empty string is refused here too, with ArgumentNullException.
            if (string.IsNullOrEmpty(keyPath))
            {
                throw new ArgumentNullException("keyPath");
            }

            // Opening or creating the key runs outside the inner catch, so permission errors
            // raised here reach the caller, unlike failures in writing the value.
            using (var key = Registry.LocalMachine.OpenSubKey(keyPath, true))
            {
                if (key != null)
                {
                    SetProperty(key, propertyName, propertyValue);
                }
                else
                {
                    // CreateSubKey also creates any missing parent keys along keyPath.
                    using (var createdKey = Registry.LocalMachine.CreateSubKey(keyPath))
                    {
                        SetProperty(createdKey, propertyName, propertyValue);
                    }
                }
            }
        }

        public static void SetProperty(RegistryKey key, string propertyName, object propertyValue)
        {
            try
            {
                // A null key or an empty name silently does nothing, and any exception from
                // SetValue is swallowed, so callers get no sign that nothing was written.
                if (key != null && !string.IsNullOrEmpty(propertyName))
                {
                    lock (Lock)
                    {
                        // The registry value type follows the runtime type of propertyValue; for
                        // example, an int is stored as a DWORD and a string as a string value.
                        key.SetValue(propertyName, propertyValue);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
