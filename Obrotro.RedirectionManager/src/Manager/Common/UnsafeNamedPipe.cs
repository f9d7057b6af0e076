using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Diagnostics;

namespace Obrotro.RedirectionManager.Manager.Common
{
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
    class UnsafeNamedPipe
    {
        private const UInt32 PIPE_ACCESS_DUPLEX = 0x00000003;
        private const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
        private const UInt32 PIPE_TYPE_BYTE = 0x00000000;
        private const UInt32 PIPE_WAIT = 0x00000000;
        private const UInt32 NMPWAIT_WAIT_FOREVER = 0xffffffff;

        internal static SafeFileHandle CreateVCPipe(String pipename)
        {
            String pipeSecurityDescriptor = @"O:" + WindowsIdentity.GetCurrent().User.ToString();
            // The group is the current process primary group
            pipeSecurityDescriptor += @"G:" + GetPrimaryGroupSIDString();
            pipeSecurityDescriptor += @"D:P(A;NP;GRGW;;;" + WindowsIdentity.GetCurrent().User.ToString() + ")";

            RawSecurityDescriptor sd = new RawSecurityDescriptor(pipeSecurityDescriptor);
            UnsafeNativeMethods.SECURITY_ATTRIBUTES secAttrs = new UnsafeNativeMethods.SECURITY_ATTRIBUTES();
            secAttrs.nLength = Marshal.SizeOf(typeof(UnsafeNativeMethods.SECURITY_ATTRIBUTES));
            secAttrs.bInheritHandle = 0;
            Byte[] binaryForm = new Byte[sd.BinaryLength];
            sd.GetBinaryForm(binaryForm, 0);
            secAttrs.lpSecurityDescriptor = Marshal.AllocHGlobal(binaryForm.Length);
            Marshal.Copy(binaryForm, 0, secAttrs.lpSecurityDescriptor, binaryForm.Length);

            SafeFileHandle pipeHandle = UnsafeNativeMethods.CreateNamedPipe(
                        pipename,             // pipe name
                        PIPE_ACCESS_DUPLEX |  // read/write access
                        FILE_FLAG_OVERLAPPED, // overlapped mode
                        PIPE_TYPE_BYTE |      // byte-type pipe - messages are seprated by MAXDWORD if MESSAGE mode is used
                        PIPE_WAIT,            // blocking mode
                        1,                    // allow only one client
                        0x1000,               // output buffer size
                        0x1000,               // input buffer size
                        NMPWAIT_WAIT_FOREVER, // client time-out - wait forever (don't timeout)
                        secAttrs);            // security attributes

            Marshal.FreeHGlobal(secAttrs.lpSecurityDescriptor);

            // Marshal.StructureToPtr()/Marshal.DestroyStructure() is an idiomatic way to clean up embedded pointers in structures 
            // but in this case we have an IntPtr pointing to a buffer instead of a structure 
            secAttrs.lpSecurityDescriptor = IntPtr.Zero;

            return pipeHandle;
        }

        internal static void ClosePipe(SafeFileHandle pipeHandle)
        {
            if (!pipeHandle.IsInvalid && !pipeHandle.IsClosed)
            {
                UnsafeNativeMethods.FlushFileBuffers(pipeHandle);
                UnsafeNativeMethods.DisconnectNamedPipe(pipeHandle);
                pipeHandle.Close();
            }
        }

        private static String GetPrimaryGroupSIDString()
        {
            String primaryGroupSid = "";

            UInt32 size;
            SafeFileHandle tokenHandle;

            Process process = Process.GetCurrentProcess();
            UInt32 ret = UnsafeNativeMethods.OpenProcessToken(process.Handle, (UInt32)TOKEN_ACCESS.TOKEN_QUERY, out tokenHandle);
            process.Dispose();
            if (ret != 0)
            {
                // Determine size
                ret = UnsafeNativeMethods.GetTokenInformation(tokenHandle, (UInt32)TOKEN_INFORMATION_CLASS.TokenPrimaryGroup, IntPtr.Zero, 0, out size);
                if (size > 0)
                {
                    IntPtr ptr = Marshal.AllocHGlobal((int)size);
                    ret = UnsafeNativeMethods.GetTokenInformation(tokenHandle, (UInt32)TOKEN_INFORMATION_CLASS.TokenPrimaryGroup, ptr, size, out size);
                    if (ret != 0)
                    {
                        TOKEN_PRIMARY_GROUP primaryGroup = (TOKEN_PRIMARY_GROUP)Marshal.PtrToStructure(ptr, typeof(TOKEN_PRIMARY_GROUP));
                        // The SID lies inside the buffer, so only the bytes from its start to the
                        // buffer's end are copied.
                        Byte[] blob = new Byte[size - (primaryGroup.PrimaryGroup.ToInt64() - ptr.ToInt64())];
                        Marshal.Copy(primaryGroup.PrimaryGroup, blob, 0, blob.Length);
                        SecurityIdentifier sid = new SecurityIdentifier(blob, 0);
                        primaryGroupSid = sid.ToString();
                    }
                    Marshal.FreeHGlobal(ptr);
                }
                tokenHandle.Close();
            }
            return primaryGroupSid;
        }

        public struct TOKEN_PRIMARY_GROUP
        {
            public IntPtr PrimaryGroup;
        }
    }
}
