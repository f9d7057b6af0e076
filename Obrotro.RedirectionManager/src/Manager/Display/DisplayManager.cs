using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.COM;

namespace Obrotro.RedirectionManager.Manager.Display
{
    /// <summary>
    /// COM-visible display manager whose get and set work is done entirely by callbacks registered
    /// by the caller; nothing is exchanged over the virtual channel.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4504A5E8-199A-4BEF-BBF7-142111A19AC2")]
    public sealed class DisplayManager : Common.RedirectionManagerBase, IDisplayManager
    {
        public delegate IDisplaySettings Delegate_for_RetrieveSettings(int sessionUniqueId);
        public delegate bool Delegate_for_StoreSettings(int sessionUniqueId, IDisplaySettings settings);

        public Delegate_for_StoreSettings storeSettings;
        public Delegate_for_RetrieveSettings retrieveSettings;

        /// <summary>
        /// The channel name is not seven characters long, so Go returns at once and no pipe is
        /// opened.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public DisplayManager(Int32 sessionUniqueId,
                              InteropCallback callbacks,
                              Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, "CTXDISPLAY", parent, false)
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
        public bool StoreSettings(IDisplaySettings settings)
        {
            return storeSettings(SessionId, settings);
        }

        public IDisplaySettings RetrieveSettings()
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
