/*
 * Drives the redirection Controller and its managers. After Initialize with a callback table and a
 * fallback window handle, the Controller creates one manager per session and category. Each
 * manager is parented to the session window from GetSessionMainWindow, or for session -1 to the
 * handle given to Initialize. The USB and Flash managers poll GetGlobalChannelNumber on their own
 * threads until they are removed. The settings managers pass StoreSettings and RetrieveSettings
 * through to delegates the caller registers, and USB values convert to and from text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Controller;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.Manager.Display;
using Obrotro.RedirectionManager.Manager.Flash;
using Obrotro.RedirectionManager.Manager.Security;
using Obrotro.RedirectionManager.Manager.Usb;
using Obrotro.RedirectionManager.Manager.WC;
using Xunit;

namespace Obrotro.Tests
{
    /// <summary>
    /// Drives the Controller as the native session client does, with managed delegates standing
    /// for its function pointers.
    /// </summary>
    public class ControllerTests
    {
        /// <summary>
        /// Every ManagerCategory value, so the first test adds and removes each category.
        /// </summary>
        private static readonly ManagerCategory[] Categories = (ManagerCategory[])Enum.GetValues(typeof(ManagerCategory));

        /// <summary>
        /// One "session channel" entry per poll; it is locked because polls arrive on the managers'
        /// own threads.
        /// </summary>
        private readonly List<string> channelPolls = new List<string>();

        private InteropCallback Callbacks(bool withMainWindow)
        {
            var callbacks = new InteropCallback();
            callbacks.RegisterCallback(InteropCallbackFunction.GetGlobalChannelNumber, new InteropCallback.Delegate_for_GetGlobalChannelNumber((session, channel) =>
            {
                lock (channelPolls)
                {
                    channelPolls.Add(session + " " + channel);
                }
                return 0;
            }));
            if (withMainWindow)
            {
                // Each session's window handle is 0x5000 plus its id, so session 7 gets 0x5007, as
                // asserted below.
                callbacks.RegisterCallback(InteropCallbackFunction.GetSessionMainWindow, new InteropCallback.Delegate_for_GetSessionMainWindow(session => 0x5000 + session));
            }
            return callbacks;
        }

        private int Polls(string entry)
        {
            lock (channelPolls)
            {
                return channelPolls.FindAll(e => e == entry).Count;
            }
        }

        [Fact]
        public void ManagersOfEachCategoryAreAddedFoundAndRemoved()
        {
            var controller = new Controller();
            controller.Initialize(Callbacks(true), new IntPtr(0x1234));
            foreach (var category in Categories)
            {
                controller.AddManager(7, category);
                // Session -1's managers are parented to the 0x1234 handle passed to Initialize,
                // not to the callback's result.
                controller.AddManager(-1, category);
            }

            Assert.IsType<UsbManager>(controller.GetManager(7, ManagerCategory.USB));
            Assert.IsType<FlashManager>(controller.GetManager(7, ManagerCategory.Flash));
            Assert.IsType<DisplayManager>(controller.GetManager(7, ManagerCategory.Display));
            Assert.IsType<FileAccessManager>(controller.GetManager(7, ManagerCategory.FileAccess));
            Assert.IsType<AudioAccessManager>(controller.GetManager(7, ManagerCategory.AudioAccess));
            Assert.IsType<TWAINAccessManager>(controller.GetManager(7, ManagerCategory.TWAINAccess));
            Assert.IsType<WCManager>(controller.GetManager(7, ManagerCategory.WC));
            // A session with no managers gives null.
            Assert.Null(controller.GetManager(8, ManagerCategory.USB));
            Assert.Equal(new IntPtr(0x5007), ((RedirectionManagerBase)controller.GetManager(7, ManagerCategory.WC)).Parent.Handle);
            Assert.Equal(new IntPtr(0x1234), ((RedirectionManagerBase)controller.GetManager(-1, ManagerCategory.WC)).Parent.Handle);

            // The USB and Flash threads poll for their channel until they are stopped.
            SpinWait.SpinUntil(() => Polls("7 CTXGUSB") > 0 && Polls("7 CTXFLS2") > 0, 5000);
            // SpinUntil gives up after 5 seconds, and this assertion then reports whether polling
            // ever started.
            Assert.True(Polls("7 CTXGUSB") > 0);

            var usb = (UsbManager)controller.GetManager(7, ManagerCategory.USB);
            var stopped = new List<int>();
            // The stop handler is registered before removal, and it must run exactly once, with
            // session 7.
            usb.RegisterEventHandler(ManagerEventHandler.OnStopped, new RedirectionManagerBase.Delegate_for_OnStopped(session => stopped.Add(session)));
            var watch = Stopwatch.StartNew();
            controller.RemoveManager(7, ManagerCategory.USB);
            // Removal must stop the polling thread within 10 seconds.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10));
            Assert.Equal(new[] { 7 }, stopped);
            Assert.Null(controller.GetManager(7, ManagerCategory.USB));
            int polls = Polls("7 CTXGUSB");
            Thread.Sleep(1500);
            // No new polls during 1.5 seconds shows the USB thread has ended.
            Assert.Equal(polls, Polls("7 CTXGUSB"));
            // Removing a manager that is already gone does not throw.
            controller.RemoveManager(7, ManagerCategory.USB);

            watch.Restart();
            // RemoveAll removes every manager of both sessions and must also stop the Flash thread
            // in time.
            controller.RemoveAll();
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10));
            foreach (var category in Categories)
            {
                Assert.Null(controller.GetManager(7, category));
                Assert.Null(controller.GetManager(-1, category));
            }
            polls = Polls("7 CTXFLS2");
            Thread.Sleep(1500);
            Assert.Equal(polls, Polls("7 CTXFLS2"));

            // After RemoveAll, the controller still accepts new managers.
            controller.AddManager(7, ManagerCategory.WC);
            Assert.IsType<WCManager>(controller.GetManager(7, ManagerCategory.WC));
            controller.RemoveAll();
        }

        [Fact]
        public void WithoutASessionWindowTheDesktopIsTheParentAndNoChannelIsPolled()
        {
            var controller = new Controller();
            controller.Initialize(Callbacks(false), IntPtr.Zero);
            controller.AddManager(3, ManagerCategory.USB);
            controller.AddManager(3, ManagerCategory.Display);

            var usb = (UsbManager)controller.GetManager(3, ManagerCategory.USB);
            // Even with neither a session window nor an Initialize handle, the parent has a
            // non-zero handle.
            Assert.NotEqual(IntPtr.Zero, usb.Parent.Handle);
            Thread.Sleep(200);
            // The channel callback is registered, yet no poll is recorded for session 3 without a
            // session window.
            Assert.Equal(0, Polls("3 CTXGUSB"));
            controller.RemoveAll();
        }

        [Fact]
        public void NothingIsAddedBeforeInitialize()
        {
            var controller = new Controller();
            // Before Initialize, AddManager adds nothing, and the removals that follow do not
            // throw.
            controller.AddManager(1, ManagerCategory.WC);
            Assert.Null(controller.GetManager(1, ManagerCategory.WC));
            controller.RemoveManager(1, ManagerCategory.WC);
            controller.RemoveAll();
        }
    }

    public class SettingsCallbackManagerTests
    {
        /// <summary>
        /// A minimal access-settings holder whose single value the test can set and compare.
        /// </summary>
        private class AccessSettings : IAccessSettings
        {
            public int Value;

            public int GetAbsoluteValue()
            {
                return Value;
            }

            public void SetAbsoluteValue(int value)
            {
                Value = value;
            }

            public void SetEnabled(bool value)
            {
            }
        }

        private class DisplaySettings : IDisplaySettings
        {
            public DisplaySettingsData Data;

            public DisplaySettingsData Get()
            {
                return Data;
            }

            public void Set(DisplaySettingsData data)
            {
                Data = data;
            }
        }

        private static Controller Controller()
        {
            var controller = new Controller();
            // An empty callback table still lets managers for session 12 be created in every
            // category.
            controller.Initialize(new InteropCallback(), IntPtr.Zero);
            foreach (ManagerCategory category in Enum.GetValues(typeof(ManagerCategory)))
            {
                controller.AddManager(12, category);
            }
            return controller;
        }

        [Fact]
        public void AccessManagersStoreAndRetrieveThroughTheirCallbacks()
        {
            var controller = Controller();
            // For each access category, an action that registers Get and Set delegates, which log
            // the session and the stored value.
            var registrations = new Dictionary<ManagerCategory, Action<IAccessSettings, List<string>>>
            {
                { ManagerCategory.AudioAccess, (stored, log) => {
                    var manager = (AudioAccessManager)controller.GetManager(12, ManagerCategory.AudioAccess);
                    manager.RegisterCallback(SettingsCallbackFunction.Get, new AudioAccessManager.Delegate_for_RetrieveSettings(session => { log.Add("get " + session); return stored; }));
                    manager.RegisterCallback(SettingsCallbackFunction.Set, new AudioAccessManager.Delegate_for_StoreSettings((session, settings) => { log.Add("set " + session + " " + settings.GetAbsoluteValue()); return true; }));
                } },
                { ManagerCategory.FileAccess, (stored, log) => {
                    var manager = (FileAccessManager)controller.GetManager(12, ManagerCategory.FileAccess);
                    manager.RegisterCallback(SettingsCallbackFunction.Get, new FileAccessManager.Delegate_for_RetrieveSettings(session => { log.Add("get " + session); return stored; }));
                    manager.RegisterCallback(SettingsCallbackFunction.Set, new FileAccessManager.Delegate_for_StoreSettings((session, settings) => { log.Add("set " + session + " " + settings.GetAbsoluteValue()); return true; }));
                } },
                { ManagerCategory.TWAINAccess, (stored, log) => {
                    var manager = (TWAINAccessManager)controller.GetManager(12, ManagerCategory.TWAINAccess);
                    manager.RegisterCallback(SettingsCallbackFunction.Get, new TWAINAccessManager.Delegate_for_RetrieveSettings(session => { log.Add("get " + session); return stored; }));
                    manager.RegisterCallback(SettingsCallbackFunction.Set, new TWAINAccessManager.Delegate_for_StoreSettings((session, settings) => { log.Add("set " + session + " " + settings.GetAbsoluteValue()); return true; }));
                } },
            };

            foreach (var registration in registrations)
            {
                var log = new List<string>();
                // The category's number makes each stored object distinct, and Same below proves
                // the manager returns the delegate's object and not a copy.
                var stored = new AccessSettings { Value = (int)registration.Key };
                registration.Value(stored, log);
                var manager = (IAccessManager)controller.GetManager(12, registration.Key);

                // StoreSettings calls the Set delegate with session 12 and returns its result. The
                // log order shows Set ran before Get.
                Assert.True(manager.StoreSettings(new AccessSettings { Value = 99 }));
                Assert.Same(stored, manager.RetrieveSettings());
                Assert.Equal(new[] { "set 12 99", "get 12" }, log);
            }
            controller.RemoveAll();
        }

        [Fact]
        public void WebcamAndDisplayManagersStoreAndRetrieveThroughTheirCallbacks()
        {
            var controller = Controller();
            var log = new List<string>();

            var webcam = (WCManager)controller.GetManager(12, ManagerCategory.WC);
            var webcamSettings = new WCSettings();
            webcam.RegisterCallback(SettingsCallbackFunction.Get, new WCManager.Delegate_for_RetrieveSettings(session => { log.Add("wc get " + session); return webcamSettings; }));
            // This Set delegate returns false, and StoreSettings must pass that false back.
            webcam.RegisterCallback(SettingsCallbackFunction.Set, new WCManager.Delegate_for_StoreSettings((session, settings) => { log.Add("wc set " + session + " " + settings.Get().ServerName); return false; }));
            var display = (DisplayManager)controller.GetManager(12, ManagerCategory.Display);
            var displaySettings = new DisplaySettings { Data = new DisplaySettingsData { displayMode = DisplayMode.ActualSize } };
            display.RegisterCallback(SettingsCallbackFunction.Get, new DisplayManager.Delegate_for_RetrieveSettings(session => { log.Add("display get " + session); return displaySettings; }));
            display.RegisterCallback(SettingsCallbackFunction.Set, new DisplayManager.Delegate_for_StoreSettings((session, settings) => { log.Add("display set " + session + " " + settings.Get().displayMode); return true; }));

            var newWebcam = new WCSettings();
            newWebcam.Set(new WCSettingsData { ServerName = "server", DefWebCamName = "cam" });
            Assert.False(webcam.StoreSettings(newWebcam));
            Assert.Same(webcamSettings, webcam.RetrieveSettings());
            Assert.True(display.StoreSettings(new DisplaySettings { Data = new DisplaySettingsData { displayMode = DisplayMode.ScaleToFit } }));
            // Get returns the test's own object, still ActualSize, because the Set delegate only
            // logs.
            Assert.Equal(DisplayMode.ActualSize, display.RetrieveSettings().Get().displayMode);
            Assert.Equal(new[] { "wc set 12 server", "wc get 12", "display set 12 ScaleToFit", "display get 12" }, log);
            controller.RemoveAll();
        }
    }

    public class ChannelManagerTests
    {
        [Fact]
        public void WithNoOpenChannelUsbAndFlashAreInactiveAndGiveDefaults()
        {
            var controller = new Controller();
            // No callbacks are registered, so the USB and Flash managers are inactive and fall
            // back to the defaults checked below.
            controller.Initialize(new InteropCallback(), IntPtr.Zero);
            controller.AddManager(5, ManagerCategory.USB);
            controller.AddManager(5, ManagerCategory.Flash);
            var usb = (IUsbManager)controller.GetManager(5, ManagerCategory.USB);
            var flash = (IFlashManager)controller.GetManager(5, ManagerCategory.Flash);

            Assert.False(((IManager)usb).IsActive());
            Assert.False(((IManager)flash).IsActive());
            Assert.False(usb.StoreSettings(new UsbSettings()));
            Assert.False(flash.StoreSettings(new FlashSettings()));

            // USB defaults ask on both new and existing devices, new devices are not read-only,
            // and there are no device lists.
            var usbDefaults = usb.RetrieveSettings().Get();
            Assert.Equal(UsbInsertionAction.Ask, usbDefaults.NewDevices);
            Assert.Equal(UsbInsertionAction.Ask, usbDefaults.ExistingDevices);
            Assert.False(usbDefaults.NewDevicesReadOnly);
            Assert.Null(usb.ListDevices());
            Assert.Null(usb.GetInsertList());
            Assert.False(usb.AreDevicesAttached());

            var flashDefaults = flash.RetrieveSettings().Get();
            // Flash defaults prompt and have an empty download URL.
            Assert.Equal(FlashFeatureState.Prompt, flashDefaults.FeatureState);
            Assert.Equal("", flashDefaults.DownloadURL);
            Assert.Equal("http://www.adobe.com/products/flashplayer/", flashDefaults.LearnMoreURL);
            controller.RemoveAll();
        }
    }

    public class UsbTextTests
    {
        [Fact]
        public void InsertionActionsAndConnectionStatesConvert()
        {
            foreach (UsbInsertionAction action in Enum.GetValues(typeof(UsbInsertionAction)))
            {
                // Every insertion action converts to its text and back unchanged.
                Assert.Equal(action, UsbSettings.FromString(UsbSettings.ToString(action)));
            }
            Assert.Equal("Always", UsbSettings.ToString(UsbInsertionAction.Always));
            // FromString is case-sensitive: "ask" is refused, as is unknown text such as "Never",
            // and the undefined value 7 cannot be written as text.
            Assert.Throws<InvalidDataException>(() => UsbSettings.FromString("ask"));
            Assert.Throws<InvalidDataException>(() => UsbSettings.FromString("Never"));
            Assert.Throws<InvalidDataException>(() => UsbSettings.ToString((UsbInsertionAction)7));

            Assert.Equal(UsbDeviceConnectionStatus.Local, UsbDevice.FromString("Local"));
            Assert.Equal(UsbDeviceConnectionStatus.Busy, UsbDevice.FromString("Busy"));
            Assert.Equal(UsbDeviceConnectionStatus.ThisSession, UsbDevice.FromString("ThisSession"));
            Assert.Equal(UsbDeviceConnectionStatus.OtherSession, UsbDevice.FromString("OtherSession"));
            // Unlike the insertion actions, wrongly cased or unknown device text gives Unknown
            // instead of throwing.
            Assert.Equal(UsbDeviceConnectionStatus.Unknown, UsbDevice.FromString("local"));
        }
    }
}
