namespace Obrotro.RedirectionManager.Manager.Usb
{
    using Obrotro.RedirectionManager.COM;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    [Guid("48d3af09-bb6f-455b-b1cb-e5459b194aa4"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class UsbDevice : IUsbDevice
    {
        private UsbDeviceData _data;

        #region IUsbDevice Members

        public String DeviceId
        {
            set { _data.DeviceId = value; }
            get { return _data.DeviceId; }
        }

        public String DisplayName
        {
            set { _data.DisplayName = value; }
            get { return _data.DisplayName; }
        }

        public UsbDeviceConnectionStatus ConnectionStatus
        {
            set { _data.ConnectionStatus = value; }
            get { return _data.ConnectionStatus; }
        }

        public bool Attach
        {
            set { _data.Attach = value; }
            get { return _data.Attach; }
        }

        public bool GenericDevice
        {
            set { _data.GenericDevice = value; }
            get { return _data.GenericDevice; }
        }

        public bool OptiVCEnabled
        {
            set { _data.OptiVCEnabled = value; }
            get { return _data.OptiVCEnabled; }
        }

        public Boolean DenyRule
        {
            set { _data.DenyRule = value; }
            get { return _data.DenyRule; }
        }

        public Boolean GUsbMode
        {
            set { _data.GUsbMode = value; }
            get { return _data.GUsbMode; }
        }

        public String VID
        {
            set { _data.VID = value; }
            get { return _data.VID; }
        }

        public String PID
        {
            set { _data.PID = value; }
            get { return _data.PID; }
        }

        public String Release
        {
            set { _data.Release = value; }
            get { return _data.Release; }
        }

        /// <summary>
        /// Every flag starts false and the connection status starts as Unknown; the id, name and
        /// VID/PID/Release strings keep their default values.
        /// </summary>
        public UsbDevice()
        {
            _data.Attach = false;
            _data.ConnectionStatus = UsbDeviceConnectionStatus.Unknown;
            _data.GenericDevice = false;
            _data.OptiVCEnabled = false;
            _data.DenyRule = false;
            _data.GUsbMode = false;
        }

        public UsbDeviceData Get()
        {
            return this._data;
        }

        public void Set(UsbDeviceData data)
        {
            this._data = data;
        }

        /// <summary>
        /// Strings that are not recognised map to Unknown rather than throwing.
        /// </summary>
        public static UsbDeviceConnectionStatus FromString(String value)
        {
            // Note: These names must correspond to the RedirectionManager.dll versions
            // as the XML passed in is interpreted by that code and can't be changed in 
            // isolation.

            switch (value)
            {
                case "Local":
                    return UsbDeviceConnectionStatus.Local;
                case "Busy":
                    return UsbDeviceConnectionStatus.Busy;
                case "ThisSession":
                    return UsbDeviceConnectionStatus.ThisSession;
                case "OtherSession":
                    return UsbDeviceConnectionStatus.OtherSession;
                default:
                    return UsbDeviceConnectionStatus.Unknown;
            }
        }

        #endregion
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [Guid("22ffb406-4de5-4877-9fb8-5c6621d7a778")]
    public class UsbSettings : IUsbSettings
    {
        private UsbSettingsData _data;

        #region IUsbSettings Members

        public UsbInsertionAction ExistingDevices
        {
            get { return _data.ExistingDevices; }
            set { _data.ExistingDevices = value; }
        }

        public Boolean ExistingDevicesReadOnly
        {
            get { return _data.ExistingDevicesReadOnly; }
            set { _data.ExistingDevicesReadOnly = value; }
        }

        public UsbInsertionAction NewDevices
        {
            get { return _data.NewDevices; }
            set { _data.NewDevices = value; }
        }

        public Boolean NewDevicesReadOnly
        {
            get { return _data.NewDevicesReadOnly; }
            set { _data.NewDevicesReadOnly = value; }
        }

        public UsbSettings()
        {
            // _data is a field, so a value-type struct is reset to its defaults here before both
            // insertion actions are set to Ask.
            _data = new UsbSettingsData();
            _data.NewDevices = UsbInsertionAction.Ask;
            _data.ExistingDevices = UsbInsertionAction.Ask;
        }

        /// <summary>
        /// UsbSettingsData is returned by value, so changes to the result are not applied until it
        /// is passed back through Set.
        /// </summary>
        public UsbSettingsData Get()
        {
            return this._data;
        }

        public void Set(UsbSettingsData data)
        {
            this._data = data;
        }
        #endregion

        /// <summary>
        /// These strings must match FromString so a value written out can be read back.
        /// </summary>
        public static String ToString(UsbInsertionAction action)
        {
            switch (action)
            {
                case UsbInsertionAction.Always:
                    return "Always";
                case UsbInsertionAction.Ask:
                    return "Ask";
                case UsbInsertionAction.Ignore:
                    return "Ignore";
                default:
                    // Any enum value outside the three named ones throws instead of producing a
                    // string.
                    throw new InvalidDataException("Unrecognised UsbInsertAction passed in.");
            }
        }

        public static UsbInsertionAction FromString(String value)
        {
            switch (value)
            {
                case "Always":
                    return UsbInsertionAction.Always;
                case "Ask":
                    return UsbInsertionAction.Ask;
                case "Ignore":
                    return UsbInsertionAction.Ignore;
                default:
                    // Matching is case-sensitive; "ask" throws just as an unknown word does.
                    throw new InvalidDataException("Unrecognised UsbInsertAction string \"" + value + "\" passed in.");
            }
        }
    };
};
