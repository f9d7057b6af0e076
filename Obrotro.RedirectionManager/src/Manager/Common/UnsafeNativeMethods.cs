using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Obrotro.RedirectionManager.Manager.Common
{
    public enum TOKEN_INFORMATION_CLASS : int
    {
        TokenUser = 1,
        TokenGroups,
        TokenPrivileges,
        TokenOwner,
        TokenPrimaryGroup
    }

    [Flags]
    public enum TOKEN_ACCESS : uint
    {
        /// <summary>Required to attach a primary token to a process.</summary>
        TOKEN_ASSIGN_PRIMARY = (0x0001),
        /// <summary>Required to duplicate an access token.</summary>
        TOKEN_DUPLICATE = (0x0002),
        /// <summary>Required to attach an impersonation access token to a process.</summary>
        TOKEN_IMPERSONATE = (0x0004),
        /// <summary>Required to query an access token.</summary>
        TOKEN_QUERY = (0x0008),
        /// <summary>Required to query the source of an access token.</summary>
        TOKEN_QUERY_SOURCE = (0x0010),
        /// <summary>Required to enable or disable the privileges in an access token.</summary>
        TOKEN_ADJUST_PRIVILEGES = (0x0020),
        /// <summary>Required to adjust the attributes of the groups in an access token.</summary>
        TOKEN_ADJUST_GROUPS = (0x0040),
        /// <summary>Required to change the default owner, primary group, or DACL of an access token.</summary>
        TOKEN_ADJUST_DEFAULT = (0x0080),
        TOKEN_ADJUST_SESSIONID = (0x0100)
    }

    /// <summary>
    /// Wraps the unsafe native methods we use and declares the associated structs and enums.
    /// </summary>
    class UnsafeNativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            public Int32 nLength = 0;
            public IntPtr lpSecurityDescriptor = IntPtr.Zero;
            public Int32 bInheritHandle = 0;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateNamedPipe(
           String pipeName,
           UInt32 dwOpenMode,
           UInt32 dwPipeMode,
           UInt32 nMaxInstances,
           UInt32 nOutBufferSize,
           UInt32 nInBufferSize,
           UInt32 nDefaultTimeOut,
           SECURITY_ATTRIBUTES lpSecurityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UInt32 DisconnectNamedPipe(SafeFileHandle hNamedPipe);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UInt32 FlushFileBuffers(SafeFileHandle hNamedPipe);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern UInt32 OpenProcessToken(IntPtr hProcess, UInt32 access, out SafeFileHandle hToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern UInt32 GetTokenInformation(
            SafeFileHandle hToken,
            UInt32 tokenInfoClass,
            IntPtr pTokenInformation,
            UInt32 tokenInfoLength,
            out UInt32 retLength);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetDesktopWindow();
    }
}
