/*
 * Declares the Win32 registry and policy-section functions used by the accessors, with flag enums
 * for access masks and change filters, and a SafeHandle subclass that carries registry keys
 * between calls. RegistryHandle.LocalMachine serves as the parent key for open and create calls.
 * Keys returned through out parameters are owned handles, closed through RegCloseKey when
 * disposed. Registry functions return Win32 error codes that callers compare against the constants
 * below.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Permissions;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace Obrotro.GroupPolicy.Accessors
{
    internal static class NativeMethods
    {
        /// <summary>
        /// PolicyWriter's CheckResult turns ERROR_ACCESS_DENIED into UnauthorizedAccessException,
        /// and other nonzero codes make its callers return early.
        /// </summary>
        public const int SUCCESS = 0;
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_ACCESS_DENIED = 5;

        /// <summary>
        /// The marshaler builds hkResult through RegistryHandle's parameterless constructor, so the
        /// returned key is owned and closed on dispose.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegOpenKeyEx(RegistryHandle hKey, string subKey, int ulOptions, RegistryAccess samDesired, out RegistryHandle hkResult);

        /// <summary>
        /// Takes a raw IntPtr because ReleaseHandle only has the underlying handle field to pass.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegCloseKey(IntPtr hKey);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegDeleteValue(RegistryHandle hKey, string lpValueName);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegDeleteKey(RegistryHandle hKey, string lpSubKey);

        /// <summary>
        /// The mask chooses the 64-bit or 32-bit registry view; PolicyWriter catches
        /// EntryPointNotFoundException and falls back to RegDeleteKey.
        /// </summary>
        [DllImport("Advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegDeleteKeyEx(RegistryHandle hKey, string lpSubKey, RegistryAccess samDesired, uint reserved);

        /// <summary>
        /// Two overloads differ only in how reserved and the size are typed; dataCount carries the
        /// buffer size in bytes in and the written size out.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegQueryValueEx(RegistryHandle hKey, string valueName, int reserved, ref RegistryValueKind type, byte[] data, ref int dataCount);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegQueryValueEx(RegistryHandle hKey, string valueName, IntPtr reserved, out RegistryValueKind type, byte[] data, ref uint dataCount);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegSetValueEx(RegistryHandle hKey, string lpValueName, int reserved, RegistryValueKind dwType, byte[] data, int dataCount);

        /// <summary>
        /// Opens the key if it exists or creates the whole missing path; lpDwDisposition reports
        /// which happened.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegCreateKeyEx(RegistryHandle hKey, string subKey, uint ulOptions, string lpClass, int dwOptions, RegistryAccess samDesired, IntPtr lpSecurityAttributes, out RegistryHandle hkResult, out int lpDwDisposition);

        /// <summary>
        /// PolicyWriter's HasChildren passes a null class buffer with length 0 and reads only the
        /// subkey and value counts.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegQueryInfoKey(RegistryHandle hKey, System.Text.StringBuilder lpClassName, ref uint lpccbClass, IntPtr lpReserved, out uint lpcSubKeys, out uint lpcbMaxSubKeyLen, out uint lpcbMaxClassLen, out uint lpcValues, out uint lpcbMaxValueNameLen, out uint lpcbMaxValueLen, out uint lpcbSecurityDescriptor, IntPtr lpftLastWriteTime);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegNotifyChangeKeyValue(RegistryHandle hKey, bool watchSubTree, NotifyFilter notifyFilter, IntPtr hEvent, bool asynchronous);

        /// <summary>
        /// The SafeWaitHandle overload keeps the event handle alive for the duration of the call.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegNotifyChangeKeyValue(RegistryHandle hKey, bool watchSubTree, NotifyFilter notifyFilter, SafeWaitHandle hEvent, bool asynchronous);

        /// <summary>
        /// Waits for and enters the machine (true) or user (false) policy section. Zero means it
        /// was not entered.
        /// </summary>
        [DllImport("userenv.dll", SetLastError = true)]
        public static extern IntPtr EnterCriticalPolicySection(bool machine);

        /// <summary>
        /// Must be given the handle returned by EnterCriticalPolicySection, not zero.
        /// </summary>
        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool LeaveCriticalPolicySection(IntPtr handle);

        /// <summary>
        /// lpData is a raw pointer so a caller can pass zero and read only names and types.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int RegEnumValue(RegistryHandle hKey, int index, System.Text.StringBuilder lpValueName, ref int lpcbValueName, IntPtr lpReserved, out RegistryValueKind lpType, IntPtr lpData, ref int lpcbData);
    }

    /// <summary>
    /// Bits combine with |, for example ChangeName | ChangeLastSet gives 0x5.
    /// </summary>
    [Flags]
    internal enum NotifyFilter
    {
        ChangeName = 0x1,
        ChangeAttributes = 0x2,
        ChangeLastSet = 0x4,
        ChangeSecurity = 0x8,
    }



    /// <summary>
    /// Access bits combine with |; Wow64Res is both view bits together, a mask rather than an
    /// access right.
    /// </summary>
    [Flags]
    internal enum RegistryAccess
    {
        QueryValue = 1,
        SetValue = 2,
        CreateSubKey = 4,
        EnumerateSubKey = 8,
        Notify = 0x10,
        CreateLink = 0x20,
        Wow64_32Key = 0x0200,
        Wow64_64Key = 0x0100,
        Wow64Res = 0x0300,
    }

    /// <summary>
    /// A handle of 0 or -1 counts as invalid, which PolicyWriter checks after create calls.
    /// </summary>
    internal class RegistryHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// The predefined root key value needs unchecked because 0x80000002 is beyond int range; as
        /// int it is -2147483646.
        /// </summary>
        public static readonly RegistryHandle LocalMachine = new RegistryHandle((IntPtr)unchecked((int)0x80000002));
        internal RegistryHandle()
            : base(true)
        {
        }

        /// <summary>
        /// ownsHandle is false, so ReleaseHandle never runs for this wrapper and the predefined
        /// root is never closed.
        /// </summary>
        private RegistryHandle(IntPtr handle)
            : base(false)
        {
            SetHandle(handle);
        }

        /// <summary>
        /// Reports success only when RegCloseKey returns 0.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NativeMethods.RegCloseKey(handle) == 0;
        }
    }
}
