/*
 * Runs an XML request-and-reply exchange with the USB redirection side for one session. Public
 * methods build small UTF-8 XML messages for TransmitData, and ProcessData receives each incoming
 * message and dispatches on its first element name. ListDevices and RetrieveSettings send a
 * request, then wait on a monitor (DeviceListLock or the SettingsData object) until ProcessData
 * stores the reply and pulses, or until a not-ready status, a pipe drop or Stop wakes them through
 * WakeWaiters. In this class isActive becomes true only through a Ready driver status, and it
 * gates nearly every public call. Server insertion lists wait in InsertDeviceListData until a
 * notification UI or SendInsertList answers them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Windows.Forms;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.Properties;

namespace Obrotro.RedirectionManager.Manager.Usb
{
    /// <summary>
    /// The class implements the generic manager class
    /// </summary>
    [Guid("a8bef34f-f1b4-41a0-9a04-f4bf9f2fd1de")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class UsbManager : RedirectionManagerBase, IUsbManager /* COM */
    {
        #region Private Members
        /// <summary>
        /// new instance of UsbSettings.
        /// </summary>
        private readonly UsbSettings SettingsData = new UsbSettings();

        /// <summary>
        /// array of UsbDevices.
        /// </summary>
        private UsbDevice[] DeviceListData;

        /// <summary>
        /// Monitor shared by ListDevices and the USBDeviceList branch of ProcessData: the request
        /// is sent and waited on while holding it, and the reply is stored and pulsed while holding
        /// it.
        /// </summary>
        private readonly object DeviceListLock = new object();
        /// <summary>
        /// Pending insertion list from the latest USBInsertionAction received while active;
        /// SetInsertList replaces it and SendInsertList empties it to null.
        /// </summary>
        private UsbDevice[] InsertDeviceListData;
        /// <summary>
        /// Notification UI set through RegisterUSBInsertNotification; while it is null, insertion
        /// lists are answered at once by SendInsertList.
        /// </summary>
        private IUsbInsertNotification insertNotification;
        #endregion

        #region Constructors
        /// <summary>
        /// Construct the base have the common stuff such as event names.
        /// </summary>
        /// <param name="sessionUniqueId"></param>
        /// <param name="callbacks"></param>
        /// <param name="parent"></param>
        /// <exception cref="Win32Exception">failure to construct named event</exception>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public UsbManager(int sessionUniqueId, InteropCallback callbacks, Win32WindowHandle parent)
            : base(sessionUniqueId, callbacks, "CTXGUSB", parent, true)
        {
        }
        #endregion // Constructors

        #region Overrides
        /// <summary>
        /// Process the XML data based on the commands.
        /// </summary>
        protected override void ProcessData(byte[] data)
        {
            // Each call handles one whole message, and only the name of the first node read is
            // switched on, so the command element must come first; any other first node matches no
            // case and the message is dropped.
            MemoryStream stream = new MemoryStream(data);
            XmlReader reader = XmlReader.Create(stream);
            if (reader.Read())
            {
                // read first element name
                switch (reader.Name)
                {
                    case "USBDriverStatus":
                        // The next node is the element's text, so a message of
                        // <USBDriverStatus>Ready</USBDriverStatus> makes the manager active and
                        // any other text makes it inactive.
                        if (reader.Read())
                        {
                            isActive = reader.Value == "Ready";
                            OnStatusActiveChanged();
                            if (!isActive)
                            {
                                // Wakes a ListDevices or RetrieveSettings caller at once instead
                                // of leaving it to the timeout; its re-check of isActive then
                                // discards the stale data.
                                WakeWaiters();
                            }
                        }
                        break;
                    case "USBInsertionAction":
                        {
                            // Insertion lists that arrive while inactive are ignored and leave any
                            // earlier pending list in place.
                            if (isActive == false)
                                break;

                            // find session start in updated list device list
                            if (reader.MoveToAttribute("SessionStart"))
                            {
                                bool sessionStart = reader.Value == "true";
                            }

                            // create a queue to store device list 
                            // data retrieved from XML string
                            Queue<UsbDevice> retrievedDevices = new Queue<UsbDevice>();
                            // find every "Item" element

                            if (reader.ReadToFollowing("Item"))
                            {
                                // ReadSubtree confines each item's reads to one Item element, and
                                // the outer loop then moves forward to the next Item in document
                                // order. ReadToFollowing only moves forward, so DeviceName must
                                // come before DeviceID; an item missing either is skipped.
                                do
                                {
                                    var itemReader = reader.ReadSubtree();
                                    if (itemReader.ReadToFollowing("DeviceName"))
                                    {
                                        string deviceName =
                                            itemReader.ReadString();

                                        if (itemReader.ReadToFollowing("DeviceID"))
                                        {
                                            string deviceId =
                                                itemReader.ReadString();

                                            UsbDevice device = new UsbDevice();
                                            device.DisplayName = deviceName;
                                            device.DeviceId = deviceId;

                                            retrievedDevices.Enqueue(device);
                                        }
                                    }
                                    reader.ReadEndElement();

                                } while (reader.ReadToFollowing("Item"));
                            }

                            // The queue is copied out in arrival order, replacing any earlier
                            // pending list. Example: three Item elements, one without DeviceID,
                            // give an array of two devices.
                            InsertDeviceListData =
                                new UsbDevice[retrievedDevices.Count];

                            for (int i = 0; i < InsertDeviceListData.Length; i++)
                                InsertDeviceListData[i] = retrievedDevices.Dequeue();

                            // An empty list brings no UI and no reply to the server.
                            if (InsertDeviceListData.Length > 0)
                            {
                                // To make sure it does not 
                                // show up differently for individual user
                                Callbacks.WaitForUIShowup(SessionId);

                                // A registered UI was given this manager in Initialize and uses it
                                // to read and answer the list; without one, the list goes back
                                // unchanged with whatever Attach values the new devices hold.
                                if (usbInsertNotification != null)
                                {
                                    usbInsertNotification.ShowInsertNotification();
                                }
                                else
                                {
                                    // No UI registered to handle the insert notification.
                                    // Send the response back immediately
                                    SendInsertList();
                                }
                            }
                        }
                        break;
                    case "USBDeviceList":
                        {
                            // Taking the lock here succeeds while ListDevices waits, since
                            // Monitor.Wait releases it; the waiter resumes only after this block
                            // stores the list and exits.
                            lock (DeviceListLock)
                            {
                                Queue<UsbDevice> devices = new Queue<UsbDevice>();

                                // Every field must be present and in this order: DeviceName,
                                // DeviceID, Connection, DeviceType, OptiEnabled, RedirectionMode,
                                // DenyRule, VID, PID, Release; an item missing any of them is
                                // dropped without error.
                                if (reader.ReadToFollowing("Item"))
                                {
                                    do
                                    {
                                        var itemReader = reader.ReadSubtree();
                                        if (itemReader.ReadToFollowing("DeviceName"))
                                        {
                                            string deviceName =
                                                itemReader.ReadString();

                                            if (itemReader.ReadToFollowing("DeviceID"))
                                            {
                                                string deviceId =
                                                    itemReader.ReadString();

                                                if (itemReader.ReadToFollowing("Connection"))
                                                {
                                                    string deviceConnFromServer =
                                                        itemReader.ReadString();

                                                    if (itemReader.ReadToFollowing("DeviceType"))
                                                    {
                                                        string deviceTypeFromServer =
                                                            itemReader.ReadString();

                                                        if (itemReader.ReadToFollowing("OptiEnabled"))
                                                        {
                                                            string optiEnabledFromServer =
                                                                itemReader.ReadString();

                                                            if (itemReader.ReadToFollowing("RedirectionMode"))
                                                            {
                                                                string redirectionMode =
                                                                    itemReader.ReadString();

                                                                if (itemReader.ReadToFollowing("DenyRule"))
                                                                {
                                                                    string denyRule =
                                                                        itemReader.ReadString();

                                                                    if (itemReader.ReadToFollowing("VID"))
                                                                    {
                                                                        string vid =
                                                                            itemReader.ReadString();

                                                                        if (itemReader.ReadToFollowing("PID"))
                                                                        {
                                                                            string pid =
                                                                                itemReader.ReadString();

                                                                            if (itemReader.ReadToFollowing("Release"))
                                                                            {
                                                                                string release =
                                                                                itemReader.ReadString();

                                                                                UsbDevice device = new UsbDevice();
                                                                                device.DisplayName = deviceName;
                                                                                device.DeviceId = deviceId;
                                                                                device.ConnectionStatus = UsbDevice.FromString(deviceConnFromServer);
                                                                                // Comparisons are exact and case-sensitive:
                                                                                // "generic" sets GenericDevice, while "Generic" or
                                                                                // "GENERIC" leaves it false; the three flags below
                                                                                // likewise need exactly "true".
                                                                                device.GenericDevice = deviceTypeFromServer == "generic";
                                                                                device.OptiVCEnabled = optiEnabledFromServer == "true";
                                                                                device.GUsbMode = redirectionMode == "true";
                                                                                device.DenyRule = denyRule == "true";
                                                                                device.VID = vid;
                                                                                device.PID = pid;
                                                                                device.Release = release;

                                                                                devices.Enqueue(device);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        reader.ReadEndElement();
                                    } while (reader.ReadToFollowing("Item"));
                                }

                                // Each reply replaces the whole list; a reply with no usable items
                                // yields an empty array rather than null, so ListDevices can tell
                                // "no devices" from "no answer".
                                DeviceListData = new UsbDevice[devices.Count];
                                for (int i = 0; i < DeviceListData.Length; i++)
                                    DeviceListData[i] = devices.Dequeue();

                                // Wakes one waiting ListDevices call; a reply that arrives with
                                // nobody waiting only updates DeviceListData.
                                Monitor.Pulse(DeviceListLock);
                            }
                        }
                        break;
                    case "USBRetrieveSettings":
                        {
                            // The settings object itself is the lock and the pulse target that
                            // RetrieveSettings waits on, and its fields are updated in place.
                            lock (SettingsData)
                            {
                                // NewDevices is searched first and reading only moves forward, so
                                // the reply must list NewDevices before ExistingDevices or the
                                // second is not found. A missing ReadOnly attribute keeps the
                                // earlier flag; "True" and "TRUE" both count as true.
                                if (reader.ReadToFollowing("NewDevices"))
                                {
                                    string readOnly = reader.GetAttribute("ReadOnly");
                                    if (readOnly != null)
                                    {
                                        SettingsData.NewDevicesReadOnly =
                                            readOnly.ToLower() == "true";
                                    }

                                    SettingsData.NewDevices =
                                        UsbSettings.FromString(reader.ReadString());
                                }

                                if (reader.ReadToFollowing("ExistingDevices"))
                                {
                                    string readOnly = reader.GetAttribute("ReadOnly");
                                    if (readOnly != null)
                                    {
                                        SettingsData.ExistingDevicesReadOnly =
                                            readOnly.ToLower() == "true";
                                    }

                                    SettingsData.ExistingDevices =
                                        UsbSettings.FromString(reader.ReadString());
                                }

                                // Pulses even when neither element was found, so the waiting
                                // RetrieveSettings returns with the unchanged values.
                                Monitor.Pulse(SettingsData);
                            }
                        }
                        break;

                    // A reply carrying an ErrorCode after DeviceName shows an error box formatted
                    // with the device name and code; a reply without ErrorCode shows nothing.
                    case "USBDeviceAttach":
                        if (reader.ReadToFollowing("DeviceName"))
                        {
                            string deviceName = reader.ReadString();

                            if (reader.ReadToFollowing("ErrorCode"))
                            {
                                string errorCode = reader.ReadString();

                                ShowPopup(Parent,
                                    string.Format(
                                        CultureInfo.CurrentUICulture,
                                        Resources.UsbAttachFailure,
                                        deviceName, errorCode),
                                    string.Format(
                                        CultureInfo.CurrentUICulture,
                                        Resources.UsbErrorCaption
                                    ),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                    // Same handling as the attach reply, using the release failure text.
                    case "USBDeviceRelease":
                        if (reader.ReadToFollowing("DeviceName"))
                        {
                            string deviceName = reader.ReadString();

                            if (reader.ReadToFollowing("ErrorCode"))
                            {
                                string errorCode = reader.ReadString();

                                ShowPopup(Parent,
                                          string.Format(
                                              CultureInfo.CurrentUICulture,
                                              Resources.UsbReleaseFailure,
                                              deviceName, errorCode),
                                          string.Format(
                                              CultureInfo.CurrentUICulture,
                                            Resources.UsbErrorCaption
                                          ),
                                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                }
            }
            stream.Close();
        }
        #endregion // Overrides

        #region Public methods
        /// <summary>
        /// Store the settings. 
        /// </summary>
        /// <returns>True if the message was sent, otherwise false.</returns>
        public bool StoreSettings(IUsbSettings settings)
        {
            // A direct cast, so any IUsbSettings implementation other than UsbSettings throws
            // InvalidCastException here, even while inactive.
            UsbSettings usbSettings = (UsbSettings)settings;

            // Returns true whenever active, including when both parts are read-only and nothing is
            // sent; no reply is awaited.
            if (isActive)
            {
                if ((!usbSettings.ExistingDevicesReadOnly) ||
                    (!usbSettings.NewDevicesReadOnly))
                {
                    // Example: NewDevicesReadOnly true and ExistingDevicesReadOnly false yield
                    // <USBStoreSettings><ExistingDevices>…</ExistingDevices></USBStoreSettings>.
                    StringBuilder sb = new StringBuilder("<USBStoreSettings>");
                    if (!usbSettings.NewDevicesReadOnly)
                    {
                        sb.Append("<NewDevices>");
                        sb.Append(UsbSettings.ToString(usbSettings.NewDevices));
                        sb.Append("</NewDevices>");
                    }
                    if (!usbSettings.ExistingDevicesReadOnly)
                    {
                        sb.Append("<ExistingDevices>");
                        sb.Append(UsbSettings.ToString(usbSettings.ExistingDevices));
                        sb.Append("</ExistingDevices>");
                    }
                    sb.Append("</USBStoreSettings>");
                    var output = Encoding.UTF8.GetBytes(sb.ToString());
                    TransmitData(output);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retrieve the setting associated with this manager.
        /// </summary>
        /// <returns>IUsbSettings created if the data is not valid caller to free.</returns> 
        public IUsbSettings RetrieveSettings()
        {
            // Returned as is when inactive or when no reply arrives, so callers get default
            // settings rather than null.
            IUsbSettings returnVal = new UsbSettings();

            if (isActive)
            {
                // The lock is taken before the request goes out, so ProcessData cannot store and
                // pulse the reply until Wait has released the lock, and the pulse cannot be
                // missed.
                lock (SettingsData)
                {
                    TransmitData(Encoding.UTF8.GetBytes(
                        "<USBRetrieveSettings></USBRetrieveSettings>"));

                    // Blocks until the settings reply, a pipe drop, a not-ready status or Stop
                    // pulses SettingsData, or else for ReplyTimeout.
                    bool answered = Monitor.Wait(SettingsData, ReplyTimeout);
                    // Re-checked because a pipe drop also wakes this wait. In that case, and when
                    // no reply came, SettingsData holds stale values.
                    if (answered && isActive)
                        returnVal = SettingsData;
                }
            }
            // On success this is the shared SettingsData instance itself, so later settings
            // replies change the object the caller holds.
            return returnVal;
        }

        /// <summary>
        /// Return an array of the devices.
        /// </summary>
        /// <returns>IUsbDevice[] with the data or NULL if not active.</returns>
        public IUsbDevice[] ListDevices()
        {
            UsbDevice[] returnVal = null;

            if (isActive)
            {
                // Held across the send for the same reason as in RetrieveSettings: the reply
                // branch needs this lock, so its pulse cannot come before the wait starts.
                lock (DeviceListLock)
                {
                    TransmitData(Encoding.UTF8.GetBytes(
                        "<USBDeviceList></USBDeviceList>"));

                    // Wakes on a USBDeviceList reply, or when the pipe goes down, the driver turns
                    // not ready or the manager stops; with no reply within ReplyTimeout it gives
                    // up and returns null.
                    bool answered = Monitor.Wait(DeviceListLock, ReplyTimeout);

                    if (answered && isActive)
                        returnVal = DeviceListData;
                }

                if (returnVal != null)
                {
                    // Sorts the shared DeviceListData array in place, outside the lock, by
                    // DisplayName and then DeviceId using culture-aware string comparison.
                    // Example: (Cam, 2), (Cam, 1), (Audio, 9) become (Audio, 9), (Cam, 1), (Cam,
                    // 2).
                    Array.Sort(returnVal, (first, second) =>
                       {
                           int result = first.DisplayName.CompareTo(second.DisplayName);
                           if (result == 0)
                               result = first.DeviceId.CompareTo(second.DeviceId);
                           return result;
                       });
                }
            }
            return returnVal;
        }
        /// <summary>
        /// Return an array of the devices.
        /// </summary>
        /// <returns>IUsbDevice[] with the data or NULL if not active.</returns>
        public IUsbDevice[] GetInsertList()
        {
            // Returns the stored array itself, so changes to its elements reach the list
            // SendInsertList later sends; null when inactive or no list is pending.
            UsbDevice[] returnVal = null;

            if (isActive)
                returnVal = InsertDeviceListData;

            return returnVal;
        }

        /// <summary>
        /// Set the insert list so that it can send back to server
        /// </summary>
        /// <param name="devices"></param>
        public void SetInsertList(IUsbDevice[] devices)
        {
            if (isActive)
            {
                int i = 0;
                // A new array of the same references, each cast to UsbDevice; other IUsbDevice
                // implementations throw InvalidCastException and a null array throws on Length.
                InsertDeviceListData = new UsbDevice[devices.Length];
                foreach (IUsbDevice device in devices)
                    InsertDeviceListData[i++] = (UsbDevice)device;
            }
        }

        /// <summary>
        /// Attach a USB device.
        /// </summary>
        /// <param name="device"></param>
        public void AttachDevice(IUsbDevice device)
        {
            if (isActive)
            {
                // The device ID is escaped, so markup characters in it stay text.
                TransmitData(Encoding.UTF8.GetBytes(
                    "<USBDeviceAttach><DeviceID>" +
                    SecurityElement.Escape(((UsbDevice)device).DeviceId) + "</DeviceID>" +
                    "</USBDeviceAttach>"));
            }
        }

        /// <summary>
        /// Release a USB device.
        /// </summary>
        /// <param name="device"></param>
        public void ReleaseDevice(IUsbDevice device)
        {
            if (isActive)
            {
                // Fire-and-forget like AttachDevice; a failure comes back later as a
                // USBDeviceRelease message that ProcessData turns into an error box.
                TransmitData(Encoding.UTF8.GetBytes(
                    "<USBDeviceRelease><DeviceID>" +
                    SecurityElement.Escape(((UsbDevice)device).DeviceId) + "</DeviceID>" +
                    "</USBDeviceRelease>"));
            }
        }

        /// <summary>
        /// Are there any devices attached?
        /// </summary>
        /// <returns></returns>
        public bool AreDevicesAttached()
        {
            bool anyAttached = false;

            if (isActive)
            {
                // Performs a full ListDevices round trip, so this can block for up to ReplyTimeout
                // and reports false when no list arrives.
                UsbDevice[] list = (UsbDevice[])ListDevices();
                if (list != null)
                {
                    foreach (UsbDevice device in list)
                    {
                        if (device.ConnectionStatus ==
                            UsbDeviceConnectionStatus.ThisSession)
                        {
                            anyAttached = true;
                            break;
                        }
                    }
                }
            }

            return anyAttached;
        }

        /// <summary>
        /// Set the redirected mode for device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="gUsb"></param>
        public void SetRedirectionMode(IUsbDevice device, bool gUsb)
        {
            if (isActive)
            {
                // Example: gUsb true sends <Generic>true</Generic> after the escaped device ID.
                TransmitData(Encoding.UTF8.GetBytes(
                    "<USBSetRedirectionMode><DeviceID>" +
                    SecurityElement.Escape(((UsbDevice)device).DeviceId) + "</DeviceID>" +
                    "<Generic>" + (gUsb ? "true" : "false") + "</Generic>" +
                    "</USBSetRedirectionMode>"));
            }
        }

        public void SendInsertList()
        {
            
            // Example: devices A with Attach true and B with Attach false give
            // <USBInsertionAction><USBDeviceAttach><DeviceID>A</DeviceID></USBDeviceAttach><USBDeviceRelease><DeviceID>B</DeviceID></USBDeviceRelease></USBInsertionAction>.
            StringBuilder insertList = new StringBuilder("<USBInsertionAction>");
            if (InsertDeviceListData != null && InsertDeviceListData.Length > 0)
            {
                for (int i = 0; i < InsertDeviceListData.Length; i++)
                {
                    var device = InsertDeviceListData[i];
                    insertList.Append(device.Attach ? "<USBDeviceAttach>" : "<USBDeviceRelease>");
                    insertList.Append("<DeviceID>");
                    insertList.Append(SecurityElement.Escape(device.DeviceId));
                    insertList.Append("</DeviceID>");
                    insertList.Append(device.Attach ? "</USBDeviceAttach>" : "</USBDeviceRelease>");
                    // Entries and then the list are cleared, so GetInsertList returns null
                    // afterwards and a second call sends an empty
                    // <USBInsertionAction></USBInsertionAction>.
                    InsertDeviceListData[i] = null;
                }

                InsertDeviceListData = null;
            }
            insertList.Append("</USBInsertionAction>");

            byte[] output = Encoding.UTF8.GetBytes(insertList.ToString());
            TransmitData(output);
            
        }
        #endregion

        #region Overridable methods

        /// <summary>
        /// Pipe state change.
        /// </summary>
        /// <param name="newActiveState">new state.</param>
        protected override void PipeStateChange(bool newActiveState)
        {
            // Acts only on a drop from the active state; a pipe coming back up does not reactivate
            // the manager, which waits for a Ready driver status instead.
            if (isActive)
            {
                if (newActiveState == false)
                {
                    isActive = false;
                    OnStatusActiveChanged();
                    WakeWaiters();
                }
            }
        }

        /// <summary>
        /// Monitor.Pulse needs the lock held, hence each lock; each pulse wakes at most one waiter
        /// on that object.
        /// </summary>
        private void WakeWaiters()
        {
            lock (DeviceListLock)
                Monitor.Pulse(DeviceListLock);

            lock (SettingsData)
                Monitor.Pulse(SettingsData);
        }

        /// <summary>
        /// Stop any communications
        /// </summary>
        public override void Stop()
        {
            // Cleared first so woken waiters reject the stale data on their re-check, and later
            // public calls fall back to their inactive defaults.
            isActive = false;
            OnStatusActiveChanged();

            // PipeStateChange skips its pulses once isActive is false, so the waiters are woken
            // here.
            WakeWaiters();

            // Raise this event before calling base class
            // that will actually shutdown the threads.
            OnStopped();

            base.Stop();
        }
        #endregion

        /// <summary>
        /// Replaces any earlier UI; passing null unregisters it, after which insertion lists are
        /// answered at once with SendInsertList.
        /// </summary>
        public void RegisterUSBInsertNotification(IUsbInsertNotification notification)
        {
            this.insertNotification = notification;
            if (this.insertNotification != null)
                this.insertNotification.Initialize(SessionId, this);
        }

        /// <summary>
        /// Read by ProcessData to choose between showing the UI and replying at once.
        /// </summary>
        public IUsbInsertNotification usbInsertNotification { get{ return insertNotification; } }

        /// <summary>
        /// Disposes the registered UI and drops the reference, so a repeated call does nothing
        /// further.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (this.insertNotification != null)
            {
                this.insertNotification.Dispose();
                this.insertNotification = null;
            }
        }

        /// <summary>
        /// The notification UI is released before the base class disposal runs.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            base.Dispose();
        }
    }

}
