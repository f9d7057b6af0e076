/*
 * Wraps one USB device's record for COM callers: each property reads or writes the matching field
 * of the UsbDeviceData held in _data, and Get and Set hand out or replace the whole record. A
 * caller can fill a device through the properties and pass it on in one piece, or load a received
 * record and read it field by field. FromString turns a connection-status name given as text into
 * the enum.
 */
namespace Obrotro.RedirectionManager.Manager.Usb
{
    using Obrotro.RedirectionManager.COM;
    using System;
    using System.Runtime.InteropServices;

    [Guid("48d3af09-bb6f-455b-b1cb-e5459b194aa4"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class UsbDevice : IUsbDevice
    {
        /// <summary>
        /// Single store behind every property; Set overwrites all of it at once, including the
        /// flags the constructor set.
        /// </summary>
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
        /// Starts with every flag false and the status Unknown; the string fields are not set here.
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

        /// <summary>
        /// Returns the whole record, including any fields changed through the properties since the
        /// last Set.
        /// </summary>
        public UsbDeviceData Get()
        {
            return this._data;
        }

        public void Set(UsbDeviceData data)
        {
            this._data = data;
        }

        /// <summary>
        /// Matches names exactly and case-sensitively: "ThisSession" gives ThisSession, while
        /// "thissession", an empty string or null all fall to the default and give Unknown, so an
        /// unrecognised name never throws.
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
};
