using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.COM;

namespace Obrotro.RedirectionManager.Manager.Security
{
    /// <summary>
    /// COM-visible manager whose get and set work is done entirely by callbacks registered by the
    /// caller; nothing is exchanged over the virtual channel for these settings.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B5DB8ED9-5CC9-4B51-A520-EEE3ED2AACA6")]
    public sealed class AudioAccessManager : Common.RedirectionManagerBase, IAccessManager
    {
        /// <summary>
        /// The native function pointer for Get is marshalled to this signature, so the native
        /// callback must take the session id and return the settings object.
        /// </summary>
        public delegate IAccessSettings Delegate_for_RetrieveSettings(int sessionUniqueId);
        /// <summary>
        /// The native function pointer for Set is marshalled to this signature, so the native
        /// callback must take the session id and the settings and return success.
        /// </summary>
        public delegate bool Delegate_for_StoreSettings(int sessionUniqueId, IAccessSettings settings);

        public Delegate_for_StoreSettings storeSettings;
        public Delegate_for_RetrieveSettings retrieveSettings;

        // ---------------------------------------------
        // .ctor
        // ---------------------------------------------
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public AudioAccessManager(Int32 sessionUniqueId,
                                  InteropCallback callbacks,
                                  Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, "CTXADACCSS", parent, false)
        {
        }

        // ---
        // Methods exposed directly to COM caller
        // ---

        /// <summary>
        /// Registers a new method to call for get or sets.
        /// </summary>
        /// <param name="code">Callback function type.</param>
        /// <param name="ptrNativeFunction">Function pointer to the callback.</param>
        public void RegisterCallback(SettingsCallbackFunction code,
                                     IntPtr ptrNativeFunction)
        {
            Type type = null;
            switch (code)
            {
                case SettingsCallbackFunction.Get:
                    type = typeof(Delegate_for_RetrieveSettings);
                    break;
                case SettingsCallbackFunction.Set:
                    type = typeof(Delegate_for_StoreSettings);
                    break;
            }

#pragma warning disable RECS0018
            // If code is neither Get nor Set, type stays null and GetDelegateForFunctionPointer
            // throws before any callback is stored.
            RegisterCallback(code, Marshal.GetDelegateForFunctionPointer(ptrNativeFunction, type));
#pragma warning restore RECS0018
        }

        /// <summary>
        /// Registers a new method to call for get or sets.
        /// </summary>
        /// <param name="code">Callback function type.</param>
        /// <param name="method">Delegate to the callback method.</param>
        public void RegisterCallback(SettingsCallbackFunction code,
                                     Delegate method)
        {
            switch (code)
            {
                case SettingsCallbackFunction.Get:
                    // The cast throws if the delegate is not of the matching type, so a delegate
                    // registered for Set cannot be stored as the Get callback.
                    retrieveSettings = (Delegate_for_RetrieveSettings)method;
                    break;
                case SettingsCallbackFunction.Set:
                    storeSettings = (Delegate_for_StoreSettings)method;
                    break;
            }
        }

        /// <summary>
        /// Invokes product code to send new mappings to server.
        /// </summary>
        /// <param name="settings">Settings to send.</param>
        public bool StoreSettings(IAccessSettings settings)
        {
            // Calling this before a Set callback is registered throws, because storeSettings is
            // still null.
            return storeSettings(SessionId, settings);
        }

        public IAccessSettings RetrieveSettings()
        {
            // Calling this before a Get callback is registered throws, because retrieveSettings is
            // still null.
            return retrieveSettings(SessionId);
        }

        // ---------------------------------------------
        // Methods overridden from Common.RedirectionManagerBase
        // ---------------------------------------------

        /// <summary>
        /// Do we handle incoming messages from VC particular to this manager?
        /// </summary>
        /// <param name="data">Data received</param>
        protected override void ProcessData(byte[] data)
        { // Nothing to do for Audio - if we receive anything from VD we don't want it.
        }

        /// <summary>
        /// Handle any necessary processing from changing pipe state.
        /// </summary>
        /// <param name="newActiveState">New state of pipe.</param>
        protected override void PipeStateChange(bool newActiveState)
        { // Nothing specific for Audio Access to do here
        }
    }
}
