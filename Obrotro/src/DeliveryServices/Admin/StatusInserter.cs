using System;
using System.Runtime.InteropServices;

namespace Obrotro.DeliveryServices.Admin
{
    // Holds a handle to a managed object so that it can be carried by native code.
    // Copying allocates a new handle to the same object; destroying frees the handle.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StatusInserter
    {
        /// <summary>
        /// The GCHandle's IntPtr, narrowed to 32 bits to fit the 4-byte layout; zero after Destroy.
        /// </summary>
        private int handle;

        public static unsafe void CopyConstruct(StatusInserter* destination, StatusInserter* source)
        {
            IntPtr sourcePointer = new IntPtr(source->handle);
            GCHandle sourceHandle = GCHandle.FromIntPtr(sourcePointer);
            // A fresh handle to the same target, so source and destination are each freed
            // independently by their own Destroy.
            IntPtr copyPointer = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
            destination->handle = copyPointer.ToInt32();
        }

        public static unsafe void Destroy(StatusInserter* inserter)
        {
            IntPtr pointer = new IntPtr(inserter->handle);
            GCHandle gcHandle = GCHandle.FromIntPtr(pointer);
            gcHandle.Free();
            // Zeroed so the struct no longer refers to the freed handle.
            inserter->handle = 0;
        }
    }
}
