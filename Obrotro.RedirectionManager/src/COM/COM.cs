/*
 * Declares the COM-visible contract between native code and the managed redirection managers:
 * enums, marshaled structs and interfaces, each pinned to a fixed GUID so native callers can bind
 * to it. IController creates, looks up and removes managers by session number and ManagerCategory.
 * IManager exposes the active state and event registration that managers share. Each category
 * pairs a settings interface, whose Get and Set exchange a by-value data struct, with a manager
 * interface whose StoreSettings and RetrieveSettings move that settings object. Native code hands
 * in function pointers as IntPtr through RegisterCallback and RegisterEventHandler, keyed by the
 * callback enums.
 */
using System.Runtime.InteropServices;

namespace Obrotro.RedirectionManager.COM
{
    /// <summary>
    /// Manager types.
    /// </summary>
    [Guid("362E1B72-7D89-4BA7-9002-899026F4EB7C")]
    [ComVisible(true)]
    public enum ManagerCategory
    {
        /// <summary>
        /// Values follow declaration order from 0, so USB is 0 and WC is 6; native code passing a
        /// category to AddManager, RemoveManager or GetManager sees these integers, so inserting or
        /// reordering members shifts every later value.
        /// </summary>
        USB, Flash, Display, FileAccess, AudioAccess, TWAINAccess, WC
    }

    /// <summary>
    /// Manager events that code can be registered against.
    /// </summary>
    [ComVisible(true)]
    [Guid("58321056-F662-4F07-8B79-A1D3F899A576")]
    public enum ManagerEventHandler
    {
        /// <summary>
        /// OnStatusChanged is 0 and OnStopped is 1; these are the codes RegisterEventHandler
        /// receives from native code, so their order is part of the contract.
        /// </summary>
        OnStatusChanged, OnStopped
    }

    /// <summary>
    /// Functions that can be registered with the interop callback.
    /// </summary>
    [ComVisible(true)]
    [Guid("782B14CE-D70B-4AA3-BB69-BE823B83ED36")]
    public enum InteropCallbackFunction
    {
          //The order must match de Obrotro.RedirectionManager.Manager.Common.InteropCallback
          //class that uses it as callbacks... Please see that one
          GetGlobalChannelNumber,
          /// <summary>
          /// With GetGlobalChannelNumber at 0, this member is 1, and each following member is one
          /// higher.
          /// </summary>
          CreateChannelComms,
          /// <summary>
          /// Value 2. UsbManager asks for this callback, through its InteropCallback, before it
          /// shows an insertion notification for a non-empty list.
          /// </summary>
          WaitForUIShowup,
          StartOrEndSeamlessModalMode,
          /// <summary>
          /// Value 4, the highest code defined here.
          /// </summary>
          GetSessionMainWindow
    }

    /// <summary>
    /// Settings which the callback codes can use.
    /// </summary>
    [ComVisible(true)]
    [Guid("282756C7-7342-43BE-A109-05B9B3771143")]
    public enum SettingsCallbackFunction
    {
        /// <summary>
        /// Get is 0 and Set is 1, the codes under which the Display, Access and WC managers take
        /// native settings callbacks through RegisterCallback.
        /// </summary>
        Get, Set
    }


    #region Generic Interfaces

    /// <summary>
    /// The interface to manage the interop callback(s).
    /// </summary>
    [ComVisible(true)]
    [Guid("8A15E2FC-B1BD-4AAB-8F8E-9CB339AE6852")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInteropCallback
    {
        /// <summary>
        /// This allows for the C++ code to be called back with a
        /// unique interface for the specific function call.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="ptrNativeFunction"></param>
        void RegisterCallback(InteropCallbackFunction code,
                              System.IntPtr ptrNativeFunction);


    }
    #endregion

    //UsbInsertNotification interface to enable UI components to call UsbManager 
    #region USBInsertNotification

    [ComVisible(true)]
    [Guid("7708861B-B2D7-49B3-B118-1A296FD297F0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUsbInsertNotification : System.IDisposable
    {
        /// <summary>
        /// Receives the session number and the USB manager whose insertion list the notification UI
        /// reads and answers; UsbManager calls this from RegisterUSBInsertNotification, passing
        /// itself.
        /// </summary>
        void Initialize(int sessionID, IUsbManager usbManager);
        /// <summary>
        /// UsbManager calls this, without using the returned flag, when an insertion list with at
        /// least one device arrives and a notification is registered.
        /// </summary>
        bool ShowInsertNotification();
    }
    #endregion

    #region USB Components



    /// <summary>
    /// Connection state of a device as the driver reports it; values run from 0 (Unknown) to 4
    /// (OtherSession). UsbManager counts only ThisSession as attached when answering
    /// AreDevicesAttached.
    /// </summary>
    [ComVisible(true)]
    [Guid("96717021-9FC9-45A0-8F49-1370520C4B07")]
    public enum UsbDeviceConnectionStatus
    {
        // don't change the order on these.
        //USBPROFFER_CONN_STATE_UNKNOWN
        Unknown,
        //USBPROFFER_CONN_STATE_LOCAL
        Local,
        //USBPROFER_CONN_STATE_BUSY_SESSION
        Busy,
        //USBPROFFER_CONN_STATE_THIS_SESSION
        ThisSession,
        //USBPROFFER_CONN_STATE_OTHER_SESSION
        OtherSession
    }

    /// <summary>
    /// Value snapshot of one device, copied whole through IUsbDevice.Get and Set; strings cross as
    /// BSTRs and each bool as a 4-byte Win32 BOOL, so a native struct matching it needs these field
    /// types in this order.
    /// </summary>
    [ComVisible(true)]
    [Guid("d242c42b-3154-4f7d-bd5e-2af3e9c117df")]
    public struct UsbDeviceData
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string DeviceId;
        [MarshalAs(UnmanagedType.BStr)]
        public string DisplayName;
        /// <summary>
        /// Crosses the boundary as the enum's underlying 32-bit integer.
        /// </summary>
        public UsbDeviceConnectionStatus ConnectionStatus;
        /// <summary>
        /// UsbManager's insertion reply reads a same-named Attach flag on each pending device to
        /// choose between an attach and a release element.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool Attach;
        /// <summary>
        /// UsbManager sets the same-named device flag only when the device list reports a
        /// DeviceType of exactly "generic".
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool GenericDevice;
        [MarshalAs(UnmanagedType.Bool)]
        public bool OptiVCEnabled;
        [MarshalAs(UnmanagedType.Bool)]
        public bool DenyRule;
        [MarshalAs(UnmanagedType.Bool)]
        public bool GUsbMode;
        [MarshalAs(UnmanagedType.BStr)]
        public string VID;
        [MarshalAs(UnmanagedType.BStr)]
        public string PID;
        [MarshalAs(UnmanagedType.BStr)]
        public string Release;
    }

    /// <summary>
    /// Dual interface, so it is reachable both through its vtable and through IDispatch; on the
    /// vtable path, methods take slots in declaration order.
    /// </summary>
    [ComVisible(true)]
    [Guid("fc099ded-e1e7-4fd6-8d58-0243877017e2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUsbDevice
    {
        UsbDeviceData Get();
        void Set(UsbDeviceData data);
    }

    /// <summary>
    /// Ignore is 0, Always is 1 and Ask is 2; UsbSettings converts these to and from the text used
    /// in the settings messages.
    /// </summary>
    [ComVisible(true)]
    [Guid("652a4ede-6bf5-470f-9311-ec2f4ed6552d")]
    public enum UsbInsertionAction
    {
        Ignore, Always, Ask
    }

    /// <summary>
    /// When a ReadOnly flag is true, UsbManager.StoreSettings leaves the matching action out of the
    /// message it sends, and it sends nothing when both are true.
    /// </summary>
    [ComVisible(true)]
    [Guid("d9057076-f1e4-4330-b06b-ecf73831489f")]
    public struct UsbSettingsData
    {
        public UsbInsertionAction ExistingDevices;
        [MarshalAs(UnmanagedType.Bool)]
        public bool ExistingDevicesReadOnly;
        public UsbInsertionAction NewDevices;
        [MarshalAs(UnmanagedType.Bool)]
        public bool NewDevicesReadOnly;
    }

    /// <summary>
    /// Get copies the whole settings struct out and Set copies one in, so a caller edits its own
    /// copy and must call Set for a change to reach the object.
    /// </summary>
    [ComVisible(true)]
    [Guid("be06b02a-6651-479a-9ce6-eabb61ba9699")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUsbSettings
    {
        UsbSettingsData Get();
        void Set(UsbSettingsData data);
    }

    /// <summary>
    /// Implemented by UsbManager. Most calls do nothing or return a default while the manager is
    /// not active, and ListDevices and RetrieveSettings block until a reply arrives or a timeout
    /// passes.
    /// </summary>
    [ComVisible(true)]
    [Guid("695d73be-e06d-4037-8283-74da4f200023")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUsbManager
    {
        /// <summary>
        /// UsbManager casts the argument to its own UsbSettings class, so only objects it handed
        /// out (for example from RetrieveSettings) can be passed.
        /// </summary>
        bool StoreSettings(IUsbSettings settings);
        IUsbSettings RetrieveSettings();
        /// <summary>
        /// Sorted by display name and then by device ID; null when inactive or when no reply came
        /// in time.
        /// </summary>
        IUsbDevice[] ListDevices();
        IUsbDevice[] GetInsertList();
        void SetInsertList(IUsbDevice[] devices);
        void AttachDevice(IUsbDevice device);
        void ReleaseDevice(IUsbDevice device);
        bool AreDevicesAttached();
        void SetRedirectionMode(IUsbDevice device, bool gUsb);
        void RegisterUSBInsertNotification(IUsbInsertNotification uin);
        /// <summary>
        /// Sends the pending insertion list back as attach or release requests and then clears it;
        /// it does not check whether the manager is active.
        /// </summary>
        void SendInsertList();


    }

    #endregion // USB Components

    #region Flash Components

    [Guid("82b81996-3bd1-4745-b91f-b94bd586251c")]
    [ComVisible(true)]
    public enum FlashFeatureState
    {
        /// <summary>
        /// On is 0, Off is 1 and Prompt is 2.
        /// </summary>
        On, Off, Prompt
    }

    [Guid("cd60f3e6-2b98-4e0a-8009-d54cc7f987e4")]
    [ComVisible(true)]
    public struct FlashSettingsData
    {
        public FlashFeatureState FeatureState;
        [MarshalAs(UnmanagedType.BStr)]
        public string DownloadURL;
        [MarshalAs(UnmanagedType.BStr)]
        public string LearnMoreURL;
        [MarshalAs(UnmanagedType.Bool)]
        public bool FeatureStateReadOnly;
    }

    [Guid("f8f466df-86f0-44d5-9da9-01db6851cfa2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFlashSettings
    {
        FlashSettingsData Get();
        void Set(FlashSettingsData data);
    }

    [Guid("ef7bc983-566f-4a8e-9e3a-32db95f46fa6")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFlashManager
    {
        bool StoreSettings(IFlashSettings settings);
        IFlashSettings RetrieveSettings();
    }

    #endregion // Flash Components

    #region Display Components

    [Guid("CFA1BA68-D227-4D9D-9595-5E5EF533D8F0")]
    [ComVisible(true)]
    public enum DisplayMode
    {
        /// <summary>
        /// MAX is 4, equal to the number of members before it.
        /// </summary>
        Unknown, ScaleToFit, ActualSize, ChangingResolution, MAX
    }

    [Guid("DAE7D2C5-2E95-4806-B1EB-1CF4B8BAE483")]
    [ComVisible(true)]
    public struct DisplaySettingsData
    {
        /// <summary>
        /// The single field carries the mode as a 32-bit integer across the interop boundary.
        /// </summary>
        public DisplayMode displayMode;
    }

    [Guid("35F2085B-9D2D-408D-B891-CD714F1AFCBC")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDisplaySettings
    {
        DisplaySettingsData Get();
        void Set(DisplaySettingsData data);
    }

    [Guid("96DC19B3-3648-4F18-A00D-F8466917C1BE")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDisplayManager
    {
        bool StoreSettings(IDisplaySettings settings);
        IDisplaySettings RetrieveSettings();
        /// <summary>
        /// Takes a native function pointer for the Get or Set settings callback; as an IntPtr it
        /// crosses as a plain pointer-sized integer that the marshaler does not check.
        /// </summary>
        void RegisterCallback(SettingsCallbackFunction code,
                              System.IntPtr ptrNativeFunction);
    }

    #endregion // Display Components

    #region Access Compoenents

    [Guid("90CB0C51-C016-4848-AC11-AC913852B365")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAccessSettings
    {
        int GetAbsoluteValue();
        void SetAbsoluteValue(int value);
        void SetEnabled(bool value);
    }

    [Guid("415B66A2-711E-40C5-9EA9-DF84118E2886")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAccessManager
    {
        bool StoreSettings(IAccessSettings settings);
        IAccessSettings RetrieveSettings();
        void RegisterCallback(SettingsCallbackFunction code,
                              System.IntPtr ptrNativeFunction);
    }

    #endregion

    #region WC Components

    /// <summary>
    /// Unlike the other settings structs, these string fields carry no MarshalAs attribute, so they
    /// follow the default string marshaling of the interop path in use.
    /// </summary>
    [Guid("CE6FC689-A980-49F3-86CD-D7D8D999B88E")]
    [ComVisible(true)]
    public struct WCSettingsData
    {
        public string DefWebCamName;
        public string ServerName;
    }

    [Guid("EA67A298-25C1-4F2C-91D9-2F8CFBE09485")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWCSettings
    {
        WCSettingsData Get();
        void Set(WCSettingsData data);
    }

    [Guid("E7A89A08-2D62-43EF-BFE0-14C75EE39775")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWCManager
    {
        bool StoreSettings(IWCSettings settings);
        IWCSettings RetrieveSettings();
        void RegisterCallback(SettingsCallbackFunction code,
                              System.IntPtr ptrNativeFunction);
    }

    #endregion // WC Components

    /// <summary>
    /// The controller class.
    /// </summary>
    [Guid("b7c3461e-d982-4f7b-9d81-67d0b800a120")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IController
    {
        /// <summary>
        /// Initalize the controller create any non UI events needed.
        /// </summary>
        /// <param name="callbacks"></param>
        /// <param name="hWndParent"></param>
        void Initialize(IInteropCallback callbacks, System.IntPtr hWndParent);

        /// <summary>
        /// Create a manager.
        /// </summary>
        /// <param name="sessionUniqueId"></param>
        /// <param name="type"></param>
        void AddManager(int sessionUniqueId, ManagerCategory type);

        /// <summary>
        /// Destory the manager
        /// </summary>
        /// <param name="sessionUniqueId"></param>
        /// <param name="type"></param>
        void RemoveManager(int sessionUniqueId, ManagerCategory type);

        /// <summary>
        /// Remove all active managers.
        /// </summary>
        void RemoveAll();

        /// <summary>
        /// Get the manager object.
        /// </summary>
        /// <param name="sessionUniqueId"></param>
        /// <param name="type"></param>
        /// <returns>IManager should not be null.</returns>
        IManager GetManager(int sessionUniqueId, ManagerCategory type);
    }

    /// <summary>
    /// This interface is to handle the common function any manage can
    /// use to get state.
    /// </summary>
    [Guid("4359b265-f969-428d-afe0-c6b8dff3356b")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IManager
    {
        /// <summary>
        /// Is this manager active?
        /// </summary>
        /// <returns>true if active.</returns>
        bool IsActive();

        /// <summary>
        /// We an share the same callback.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="ptrNativeFunction"></param>
        void RegisterEventHandler(ManagerEventHandler code,
                                System.IntPtr ptrNativeFunction);
    }
}
