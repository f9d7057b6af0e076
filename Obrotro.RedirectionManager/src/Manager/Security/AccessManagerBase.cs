using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.COM;

namespace Obrotro.RedirectionManager.Manager.Security
{
    /// <summary>
    /// Common part of the file and TWAIN access managers: their get and set work is done entirely
    /// by callbacks registered by the caller, and nothing is exchanged over the virtual channel.
    /// </summary>
    public abstract class AccessManagerBase : Common.RedirectionManagerBase, IAccessManager
    {
        /// <summary>
        /// The native function pointer for Get is marshalled to this signature.
        /// </summary>
        public delegate IAccessSettings Delegate_for_RetrieveSettings(int sessionUniqueId);
        /// <summary>
        /// The native function pointer for Set is marshalled to this signature.
        /// </summary>
        public delegate bool Delegate_for_StoreSettings(int sessionUniqueId, IAccessSettings settings);

        public Delegate_for_StoreSettings storeSettings;
        public Delegate_for_RetrieveSettings retrieveSettings;

        /// <summary>
        /// The channel name is not seven characters long, so Go returns at once and no pipe is
        /// opened.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected AccessManagerBase(Int32 sessionUniqueId,
                                    InteropCallback callbacks,
                                    String channelName,
                                    Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, channelName, parent, false)
        {
        }

        /// <summary>
        /// Registers a new method to call for get or sets.
        /// </summary>
        /// <param name="code">Callback function type.</param>
        /// <param name="ptrNativeFunction">Function pointer to the callback.</param>
        public void RegisterCallback(SettingsCallbackFunction code,
                                     IntPtr ptrNativeFunction)
        {
            Type type = code == SettingsCallbackFunction.Get ? typeof(Delegate_for_RetrieveSettings) : typeof(Delegate_for_StoreSettings);
            RegisterCallback(code, Marshal.GetDelegateForFunctionPointer(ptrNativeFunction, type));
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
                    retrieveSettings = (Delegate_for_RetrieveSettings)method;
                    break;
                case SettingsCallbackFunction.Set:
                    storeSettings = (Delegate_for_StoreSettings)method;
                    break;
            }
        }

        /// <summary>
        /// Invokes product code to send new settings to server.
        /// </summary>
        /// <param name="settings">Settings to send.</param>
        public bool StoreSettings(IAccessSettings settings)
        {
            return storeSettings(SessionId, settings);
        }

        public IAccessSettings RetrieveSettings()
        {
            return retrieveSettings(SessionId);
        }

        /// <summary>
        /// Anything received from the channel is not wanted.
        /// </summary>
        protected override void ProcessData(byte[] data)
        {
        }

        protected override void PipeStateChange(bool newActiveState)
        {
        }
    }
}
