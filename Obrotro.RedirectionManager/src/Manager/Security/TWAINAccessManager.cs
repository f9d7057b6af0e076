/*
 * Builds the TWAIN access manager for one session. It only fixes the channel name "CTXTWACCSS" and
 * the COM identity, so registering the Get and Set callbacks and running them is left to
 * AccessManagerBase.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.RedirectionManager.Manager.Common;

namespace Obrotro.RedirectionManager.Manager.Security
{
    /// <summary>
    /// COM-visible TWAIN (scanner) access manager; its settings go through the registered Get/Set
    /// callbacks.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("975D83B1-B811-44BB-BE94-22363E7AB473")]
    public sealed class TWAINAccessManager : AccessManagerBase
    {
        /// <summary>
        /// The same unmanaged-code link demand as the base constructor, which this constructor
        /// calls.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public TWAINAccessManager(Int32 sessionUniqueId,
                                  InteropCallback callbacks,
                                  Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, "CTXTWACCSS", parent)
        {
        }
    }
}
