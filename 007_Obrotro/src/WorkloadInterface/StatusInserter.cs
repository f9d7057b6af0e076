namespace WorkloadInterface
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StatusInserter
    {
        public static unsafe void CopyConstruct(StatusInserter* target, StatusInserter* source)
        {
            // The four-byte slot stores a GCHandle value, which is converted back to a handle
            // here.
            IntPtr intPtr = new IntPtr(*(int*)source);
            GCHandle gCHandle = (GCHandle)intPtr;
            // A new handle to the same object lets the source and target slots each be destroyed
            // on their own.
            intPtr = (IntPtr)GCHandle.Alloc(gCHandle.Target);
            *(int*)target = (int)intPtr.ToPointer();
        }

        public static unsafe void Destroy(StatusInserter* target)
        {
            IntPtr intPtr = new IntPtr(*(int*)target);
            GCHandle gCHandle = (GCHandle)intPtr;
            // The target slot is zeroed after the free.
            gCHandle.Free();
            *(int*)target = 0;
        }
    }
}
