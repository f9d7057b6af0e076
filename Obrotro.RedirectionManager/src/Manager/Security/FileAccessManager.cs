/*
 * Builds the file access manager for one session. It only fixes the channel name "CTXFLACCSS" and
 * the COM identity, so callback registration and the settings get and set come from
 * AccessManagerBase.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.RedirectionManager.Manager.Common;

namespace Obrotro.RedirectionManager.Manager.Security
{
    /// <summary>
    /// COM-visible file access manager; its settings go through the registered Get/Set callbacks.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("50C39F16-AC6D-43BF-93A0-E75E1FF5AD85")]
    public sealed class FileAccessManager : AccessManagerBase
    {
        /// <summary>
        /// Callers need unmanaged-code permission, the same link demand the base constructor makes.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public FileAccessManager(Int32 sessionUniqueId,
                                 InteropCallback callbacks,
                                 Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, "CTXFLACCSS", parent)
        {
        }
    }
}
