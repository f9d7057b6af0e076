/*
 * Holds USB insertion settings for COM callers. The four properties read and write the fields of
 * one UsbSettingsData held in _data, which Get hands out and Set replaces whole. The two static
 * methods turn an insertion action into its member name and back, throwing on anything else.
 */
namespace Obrotro.RedirectionManager.Manager.Usb
{
    using Obrotro.RedirectionManager.COM;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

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

        /// <summary>
        /// Both insertion actions start as Ask; the two read-only flags are left as a new
        /// UsbSettingsData has them.
        /// </summary>
        public UsbSettings()
        {
            _data = new UsbSettingsData();
            _data.NewDevices = UsbInsertionAction.Ask;
            _data.ExistingDevices = UsbInsertionAction.Ask;
        }

        public UsbSettingsData Get()
        {
            return this._data;
        }

        /// <summary>
        /// After this call the properties read and write the data passed in, not the data held
        /// before.
        /// </summary>
        public void Set(UsbSettingsData data)
        {
            this._data = data;
        }
        #endregion

        /// <summary>
        /// The names match the enum members exactly; any other value, such as one cast from an int,
        /// throws InvalidDataException instead of giving a number.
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
                    throw new InvalidDataException("Unrecognised UsbInsertAction passed in.");
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "ask" or " Ask" throws; null also reaches
        /// default and throws, with empty quotes in the message. FromString(ToString(a)) gives back
        /// a for each of Always, Ask and Ignore.
        /// </summary>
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
                    throw new InvalidDataException("Unrecognised UsbInsertAction string \"" + value + "\" passed in.");
            }
        }
    };
};
