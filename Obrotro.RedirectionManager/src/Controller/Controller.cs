/*
 * Creates, tracks and tears down redirection managers, keeping at most one per pair of session id
 * and category in a dictionary guarded by managerLock. Initialize must run first: until it creates
 * the dictionary, AddManager and RemoveManager do nothing and GetManager returns null. AddManager
 * picks a parent window, builds the manager for the category and runs its Go method on a new
 * thread. RemoveManager and RemoveAll stop each manager, wait up to 45 seconds for its thread,
 * abort the thread if it is still running, then dispose the manager. All dictionary access,
 * including those waits, happens while holding that one lock.
 */
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Manager.Common;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Obrotro.RedirectionManager.Controller
{
    [Guid("7947444a-7485-4120-a1a6-bc8b0aa7699a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Controller : IController
    {
        /// <summary>
        /// Pairs a manager with the thread running its Go loop. ManagerObject is set to null once
        /// the manager is disposed, and the removal code checks for null before touching it again.
        /// </summary>
        private class ManagerUnit
        {
            private readonly Thread managerThread = null;
            private RedirectionManagerBase managerObject = null;

            public ManagerUnit(Thread thread, RedirectionManagerBase manager)
            {
                managerThread = thread;
                managerObject = manager;
            }
            public Thread ManagerThread
            {
                get { return managerThread; }
            }
            public RedirectionManagerBase ManagerObject
            {
                get { return managerObject; }
                set { managerObject = value; }
            }
        }

        /// <summary>
        /// Dictionary key: two keys match only when both the session id and the category match, so
        /// one session can hold one manager of each category.
        /// </summary>
        private class ManagerKey
        {
            protected readonly int sessionId;
            protected readonly ManagerCategory type;

            public ManagerKey(int sessionUniqueId, ManagerCategory category)
            {
                sessionId = sessionUniqueId;
                type = category;
            }
            public class EqualityComparer : IEqualityComparer<ManagerKey>
            {
                public bool Equals(ManagerKey lvalue, ManagerKey rvalue)
                {
                    return (lvalue.sessionId.Equals(rvalue.sessionId)
                        && lvalue.type == rvalue.type);
                }

                public int GetHashCode(ManagerKey value)
                {
                    // Mixes the id with the category's integer value. For example, id 6 with a
                    // category value of 2 gives 6 ^ 2 = 4. Equal keys always give equal hashes, as
                    // the dictionary requires.
                    return value.sessionId.GetHashCode() ^ ((Int32)value.type).GetHashCode();
                }
            }
        }

        /// <summary>
        /// Guards Managers; every method that reads or replaces the dictionary takes this lock.
        /// </summary>
        private readonly object managerLock = new object();
        private Dictionary<ManagerKey, ManagerUnit> Managers = null;
        private IInteropCallback callbackToUI = null;
        private IntPtr hWndUI = IntPtr.Zero;

        /// <summary>
        /// IWin32Window for Root Window of Native
        /// </summary>
        public Win32WindowHandle Parent { get { return new Win32WindowHandle(hWndUI); } }

        /// <summary>
        /// Stores the UI window and callbacks outside the lock, then replaces any earlier
        /// dictionary with an empty one. Managers held by the earlier dictionary are not stopped or
        /// disposed here.
        /// </summary>
        public void Initialize(IInteropCallback callbacks, IntPtr hWnd)
        {
            this.hWndUI = hWnd;
            callbackToUI = callbacks;

            lock (managerLock)
            {
                this.Managers = new Dictionary<ManagerKey, ManagerUnit>(new ManagerKey.EqualityComparer());
            }
        }

        public void RemoveAll()
        {
            lock (managerLock)
            {
                if (this.Managers != null)
                {
                    foreach (KeyValuePair<ManagerKey, ManagerUnit> pair in this.Managers)
                    {
                        // The base Stop closes the pipe stream and clears KeepAlive, which ends
                        // the Go loop so Join normally returns. A thread still alive after 45000
                        // ms (45 s) is aborted. Because the lock is held, other callers wait
                        // through this.
                        if (pair.Value.ManagerThread.IsAlive && pair.Value.ManagerObject != null)
                        {
                            pair.Value.ManagerObject.Stop();
                            if (!pair.Value.ManagerThread.Join(45000))
                            {
                                pair.Value.ManagerThread.Abort();
                            }
                        }
                        // Disposal runs whether or not the thread was alive. Setting ManagerObject
                        // to null keeps the same unit from being disposed twice.
                        if (pair.Value.ManagerObject != null)
                        {
                            pair.Value.ManagerObject.Dispose();
                            pair.Value.ManagerObject = null;
                        }
                    }
                    // Every manager has stopped, so each session and category may be added again.
                    this.Managers.Clear();
                }
            }
        }

        public void AddManager(int sessionUniqueId, ManagerCategory type)
        {
            RedirectionManagerBase manager = null;
            Thread thread = null;

            lock (managerLock)
            {
                if (this.Managers != null)
                {
                    Win32WindowHandle parentWindow = null;
                    // Session -1 takes the UI window passed to Initialize, while other sessions
                    // ask the native side for the session's main window. callbackToUI must be an
                    // InteropCallback, since the casts throw otherwise.
                    if (-1 == sessionUniqueId)
                    {
                        parentWindow = Parent;
                    }
                    else if (callbackToUI != null && ((InteropCallback)callbackToUI).GetSessionMainWindow != null)
                    {
                        parentWindow = new Win32WindowHandle(
                            new IntPtr(((InteropCallback)callbackToUI).GetSessionMainWindow(sessionUniqueId)));
                    }
                    // A GetSessionMainWindow result of 0 still gives a non-null wrapper. So for a
                    // session other than -1, the desktop window is used only when the callback or
                    // its delegate is missing.
                    if (parentWindow == null)
                    {
                        parentWindow = new Win32WindowHandle(UnsafeNativeMethods.GetDesktopWindow());
                    }

                    // A category without a case leaves manager null, so nothing is created or
                    // added.
                    switch (type)
                    {
                        case ManagerCategory.USB:
                            manager = new Manager.Usb.UsbManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.Flash:
                            manager = new Manager.Flash.FlashManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.Display:
                            manager = new Manager.Display.DisplayManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.WC:
                            manager = new Manager.WC.WCManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.FileAccess:
                            manager = new Manager.Security.FileAccessManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.AudioAccess:
                            manager = new Manager.Security.AudioAccessManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;

                        case ManagerCategory.TWAINAccess:
                            manager = new Manager.Security.TWAINAccessManager(sessionUniqueId, (InteropCallback)callbackToUI, parentWindow);
                            break;
                    }

                    if (manager != null)
                    {
                        thread = new Thread(new ThreadStart(manager.Go));
                    }
                    if (manager != null && thread != null)
                    {
                        try
                        {
                            // The entry is added before the thread starts. A second AddManager for
                            // the same session and category therefore throws ArgumentException
                            // while the new thread is still unstarted, and the entry already
                            // present keeps running.
                            Managers.Add(new ManagerKey(sessionUniqueId, type), new ManagerUnit(thread, manager));
                            if (!thread.IsAlive)
                            {
                                thread.Start();
                            }
                        }
                        catch (ArgumentException)
                        {
                            // In the duplicate case the new thread never started, so IsAlive is
                            // false and only Dispose runs on the unused manager.
                            if (thread.IsAlive && manager != null)
                            {
                                manager.Stop();
                                if (!thread.Join(45000))
                                {
                                    thread.Abort();
                                }
                            }
                            if (manager != null)
                            {
                                manager.Dispose();
                                manager = null;
                            }
                        }
                    }
                }
            }
        }

        public void RemoveManager(int sessionUniqueId, ManagerCategory type)
        {
            ManagerKey managerKey = new ManagerKey(sessionUniqueId, type);
            ManagerUnit managerUnit;
            lock (managerLock)
            {
                if (this.Managers != null && managerKey != null)
                {
                    try
                    {
                        // The indexer throws KeyNotFoundException for an absent pair, which the
                        // empty catch turns into a no-op. The entry is removed before stopping, so
                        // the pair can be added again once this call releases the lock.
                        managerUnit = this.Managers[managerKey];
                        Managers.Remove(managerKey);

                        if (managerUnit.ManagerThread.IsAlive && managerUnit.ManagerObject != null)
                        {
                            managerUnit.ManagerObject.Stop();
                            if (!managerUnit.ManagerThread.Join(45000))
                            {
                                managerUnit.ManagerThread.Abort();
                            }
                        }
                        if (managerUnit.ManagerObject != null)
                        {
                            managerUnit.ManagerObject.Dispose();
                            managerUnit.ManagerObject = null;
                        }
                    }
                    catch (KeyNotFoundException)
                    { }
                }
            }
        }

        public IManager GetManager(int sessionUniqueId, ManagerCategory type)
        {
            ManagerKey managerKey = new ManagerKey(sessionUniqueId, type);
            IManager manager = null;

            lock (managerLock)
            {
                if (this.Managers != null && managerKey != null)
                {
                    try
                    {
                        // Returns null both before Initialize and when the pair has no entry.
                        manager = this.Managers[managerKey].ManagerObject;
                    }
                    catch (KeyNotFoundException)
                    { }
                }
            }
            return manager;
        }
    }
}
