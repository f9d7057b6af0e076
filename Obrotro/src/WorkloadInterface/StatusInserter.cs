/*
 * Stores a GCHandle as a 32-bit int so native memory can reach a managed object; copying allocates
 * a second handle to the same object, and destroying frees the handle and zeroes the slot.
 */
namespace WorkloadInterface
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StatusInserter
    {
        public static unsafe void CopyConstruct(StatusInserter* target, StatusInserter* source)
        {
            IntPtr pointer = new IntPtr(*(int*)source);
            GCHandle sourceHandle = (GCHandle)pointer;
            // The copy gets its own handle rather than sharing the source's, so each copy needs
            // its own Destroy.
            pointer = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
            *(int*)target = (int)pointer.ToPointer();
        }

        public static unsafe void Destroy(StatusInserter* target)
        {
            IntPtr pointer = new IntPtr(*(int*)target);
            GCHandle handle = (GCHandle)pointer;
            handle.Free();
            *(int*)target = 0;
        }
    }
}
