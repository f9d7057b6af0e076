/*
 * Keeps a GCHandle in four bytes: copying allocates a separate handle to the same object, and
 * destroying frees that handle and zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.DeliveryServices
{
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StatusInserter
{
    public static unsafe void CopyConstruct(StatusInserter* destination, StatusInserter* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
        // Each copy owns its own handle, so each needs its own Destroy call.
        IntPtr copiedHandle = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
        *(int*)destination = copiedHandle.ToInt32();
    }

    public static unsafe void Destroy(StatusInserter* target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
        handle.Free();
        *(int*)target = 0;
    }
}
}
