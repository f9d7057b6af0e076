using System;
using System.Text;
using System.Threading;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Manager.Common;

namespace Obrotro.RedirectionManager.Manager.Flash
{
    /// <summary>
    /// COM-visible wrapper over a FlashSettingsData value; every property reads or writes the copy
    /// held in _data.
    /// </summary>
    [Guid("df3e2f2d-6863-4dcb-a174-3c0b2090c420")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FlashSettings : IFlashSettings
    {
        private FlashSettingsData _data;

        public FlashFeatureState FeatureState
        {
            get { return _data.FeatureState; }
            set { _data.FeatureState = value; }
        }
        public String DownloadURL
        {
            get { return _data.DownloadURL; }
            set { _data.DownloadURL = value; }
        }
        public String LearnMoreURL
        {
            get { return _data.LearnMoreURL; }
            set { _data.LearnMoreURL = value; }
        }
        public Boolean FeatureStateReadOnly
        {
            get { return _data.FeatureStateReadOnly; }
            set { _data.FeatureStateReadOnly = value; }
        }

        public FlashSettings()
        {
            _data.FeatureState = FlashFeatureState.Prompt;
            _data.DownloadURL = "";
            // The download URL starts empty and the learn-more URL comes from resources, until a
            // FlashRetrieveSettings reply overwrites them.
            _data.LearnMoreURL = Properties.Resources.FlashLearnMoreURL;
        }

        #region IFlashSettings Members

        public FlashSettingsData Get()
        {
            // FlashSettingsData is returned by value, so changing the result does not change this
            // object until it is passed back through Set.
            return this._data;
        }

        public void Set(FlashSettingsData data)
        {
            this._data = data;
        }

        #endregion
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6f27ea93-40eb-4ac4-9332-fa6c2e46a680")]
    public sealed class FlashManager :
        RedirectionManagerBase, IFlashManager
    {
        private readonly FlashSettings SettingsData = new FlashSettings();

        // ---------------------------------------------
        // .ctor - no state for this manager currently
        // ---------------------------------------------
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public FlashManager(Int32 sessionUniqueId,
                            InteropCallback callbacks,
                            Win32WindowHandle parent) :
            base(sessionUniqueId, callbacks, "CTXFLS2", parent, true)
        {
        }

        // ---------------------------------------------
        // Methods overridden from Common.RedirectionManagerBase
        // ---------------------------------------------

        // Do we handle incoming messages from VC particular to this manager?
        protected override void ProcessData(Byte[] data)
        {
            // construct an xmlreader
            MemoryStream stream = new MemoryStream(data);
            // The first Read lands on the root element, and its name selects how the message is
            // handled.
            XmlReader reader = XmlReader.Create(stream);

            // read the packet
            if (reader.Read())
            {
                switch (reader.Name)
                {
                    case "FlashDriverStatus":
                        if (reader.Read())
                        {
                            // Any text other than "Ready" marks the manager inactive.
                            isActive = reader.Value == "Ready";
                            OnStatusActiveChanged();
                            if (!isActive)
                            {
                                // Wakes a thread waiting in RetrieveSettings, which then returns
                                // the defaults.
                                lock (SettingsData)
                                    Monitor.Pulse(SettingsData);
                            }
                        }
                        break;
                    case "FlashRetrieveSettings":
                        {
                            // The lock is held while the reply is parsed, so the thread waiting in
                            // RetrieveSettings wakes only after all fields are written.
                            Monitor.Enter(SettingsData);
                            try
                            {
                                if (reader.ReadToFollowing("FeatureState"))
                                {
                                    String readOnlyAttrib = reader.GetAttribute("ReadOnly");
                                    if (readOnlyAttrib != null)
                                    {
                                        // Comparison ignores case, so "True" and "TRUE" also set
                                        // read-only; without the attribute the previous value is
                                        // kept.
                                        SettingsData.FeatureStateReadOnly = (readOnlyAttrib.ToLower() == "true");
                                    }

                                    // Enum.Parse throws on an unknown name; the finally block below
                                    // still pulses and releases the lock.
                                    SettingsData.FeatureState = (FlashFeatureState)Enum.Parse(typeof(FlashFeatureState), reader.ReadString());
                                }

                                if (reader.ReadToFollowing("DownloadURL"))
                                {
                                    SettingsData.DownloadURL = reader.ReadString();
                                }

                                if (reader.ReadToFollowing("LearnMoreURL"))
                                {
                                    SettingsData.LearnMoreURL = reader.ReadString();
                                }
                            }
                            finally
                            {
                                // Wakes the thread blocked in RetrieveSettings on the same object,
                                // and releases the lock, even when the reply does not parse.
                                Monitor.Pulse(SettingsData);
                                Monitor.Exit(SettingsData);
                            }
                        }
                        break;
                }
            }

            // close the reader
            stream.Close();
        }

        /// <summary>
        /// Invokes product code to send new mappings to server.
        /// </summary>
        /// <param name="settings">Settings to send.</param>
        public Boolean StoreSettings(IFlashSettings settings)
        {
            // The cast throws InvalidCastException for any IFlashSettings that is not a
            // FlashSettings.
            var flashData = (FlashSettings)settings;

            if (isActive)
            {
                // A read-only feature state is never sent, but the call still returns true while
                // the manager is active.
                if (!flashData.FeatureStateReadOnly)
                {
                    StringBuilder sb = new StringBuilder("<FlashStoreSettings>");
                    sb.Append("<FeatureState>");
                    sb.Append(flashData.FeatureState.ToString());
                    sb.Append("</FeatureState>");
                    sb.Append("</FlashStoreSettings>");

                    TransmitData(Encoding.UTF8.GetBytes(sb.ToString()));
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Requests the current settings and waits for the reply.
        /// </summary>
        /// <returns>FlashSettings object</returns>
        public IFlashSettings RetrieveSettings()
        {
            IFlashSettings results = new FlashSettings();

            if (isActive)
            {
                // The lock is taken before the request is sent, so the reply handler cannot pulse
                // before this thread is waiting.
                Monitor.Enter(SettingsData);
                TransmitData(Encoding.UTF8.GetBytes("<FlashRetrieveSettings></FlashRetrieveSettings>"));

                // If not really active on the other end, no reply comes and the wait ends after
                // ReplyTimeout. Require to re-check active status.
                bool answered = Monitor.Wait(SettingsData, ReplyTimeout);
                // PipeStateChange, Stop and a not-ready status pulse as well, so the wake-up may
                // not be a reply; defaults are returned in that case and when no reply came.
                if (answered && isActive)
                {
                    // Returns the shared instance rather than a copy, so later replies change the
                    // object the caller holds.
                    results = SettingsData;
                }
                Monitor.Exit(SettingsData);
            }

            return results;
        }

        protected override void PipeStateChange(Boolean newActiveState)
        {
            // Only an active-to-inactive transition is handled; the pulse releases any thread
            // still waiting for a settings reply.
            if (isActive & !newActiveState)
            {
                isActive = false;
                OnStatusActiveChanged();

                Monitor.Enter(SettingsData);
                Monitor.Pulse(SettingsData);
                Monitor.Exit(SettingsData);
            }
        }

        /// <summary>
        /// Stops the manager and set our internal states to false and trigger notifications.
        /// Called when the Vd pipe is broken.
        /// </summary>
        public override void Stop()
        {
            isActive = false;
            OnStatusActiveChanged();
            // PipeStateChange skips its pulse once isActive is false, so a thread waiting in
            // RetrieveSettings is woken here.
            lock (SettingsData)
                Monitor.Pulse(SettingsData);
            // Listeners are notified before the base class stops.
            OnStopped();

            base.Stop();
        }
    }
}
