/*
 * A test helper that checks for and writes registry keys under the local machine root through
 * direct advapi32 calls. Tests use it to prepare and inspect what the settings code reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Obrotro.Tests
{
    /// <summary>
    /// Looks into, and writes as a session host would, the registry that part 005 reads through
    /// advapi32 (here the native stand-in).
    /// </summary>
    internal static class NativeRegistry
    {
        /// <summary>
        /// The local machine root handle, on which every path here is opened. unchecked is needed
        /// because the value does not fit in a positive int.
        /// </summary>
        private static readonly IntPtr LocalMachine = new IntPtr(unchecked((int)0x80000002));

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr result);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegCreateKeyEx(IntPtr hKey, string subKey, int reserved, string className, int options, int samDesired, IntPtr securityAttributes, out IntPtr result, out int disposition);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegSetValueEx(IntPtr hKey, string valueName, int reserved, int type, byte[] data, int dataSize);

        [DllImport("advapi32.dll")]
        private static extern int RegCloseKey(IntPtr hKey);

        public static bool KeyExists(string path)
        {
            IntPtr key;
            // Any nonzero status, not only a missing key, counts as absent; a key that opens is
            // closed straight away.
            if (RegOpenKeyEx(LocalMachine, path, 0, 1, out key) != 0)
            {
                return false;
            }
            RegCloseKey(key);
            return true;
        }

        /// <summary>
        /// Writes a REG_SZ value with its terminating NUL, creating the key when it is missing.
        /// </summary>
        public static void SetString(string path, string name, string value)
        {
            IntPtr key;
            int disposition;
            Assert(RegCreateKeyEx(LocalMachine, path, 0, null, 0, 2, IntPtr.Zero, out key, out disposition));
            // Encoding.Unicode gives two bytes per character, and the length passed is in bytes.
            // For "kept" plus its NUL that is 10 bytes.
            byte[] data = Encoding.Unicode.GetBytes(value + "\0");
            Assert(RegSetValueEx(key, name, 0, 1, data, data.Length));
            RegCloseKey(key);
        }

        private static void Assert(int result)
        {
            if (result != 0)
            {
                // The message carries the native status code so a failing setup shows which error
                // occurred.
                throw new InvalidOperationException("Registry error " + result);
            }
        }
    }
}
