/*
 * Runs one pass over several libraries and prints each result to the console. It first builds a
 * redirection controller, then adds, uses and removes its managers for a single session. After
 * that it exercises a timed cache, an XML round trip of a subscription id, a machine policy
 * setting, two XML-serialized documents and a list that raises change events. Only the manager
 * steps share state, through the controller, and they need it before RemoveAll.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dazzle.Model;
using Obrotro.DeliveryServices.Clients.EnumeratorView;
using Obrotro.DeliveryServices.CoreUtilities;
using Obrotro.DeliveryServices.DazzleResources.Contract;
using Obrotro.DeliveryServices.Mvc.Contract;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;
using Obrotro.GroupPolicy.Accessors;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Controller;
using Obrotro.RedirectionManager.Manager.Common;
using Obrotro.RedirectionManager.Manager.Flash;
using Obrotro.RedirectionManager.Manager.Usb;
using Obrotro.RedirectionManager.Manager.WC;

namespace Example
{
    /// <summary>
    /// A setting of the whole machine, declared as a library caller declares one.
    /// </summary>
    public class ExampleSettings : PolicySettingsBase
    {
        public ExampleSettings()
        {
            Init();
        }

        [PolicySetting(Phase = Phase.Machine, Path = @"Example", Value = "Greeting", Default = "hello")]
        public string Greeting
        {
            get { return FindSetting<string>("Greeting"); }
        }
    }

    public static class Program
    {
        /// <summary>
        /// Every controller and manager call below uses this session; the callback lambdas ignore
        /// the session argument they receive.
        /// </summary>
        private const int Session = 1;

        public static void Main()
        {
            // The host's part for the redirection manager.
            var callbacks = new InteropCallback();
            // This channel-number callback returns 0 for every session and channel it is asked
            // about.
            callbacks.RegisterCallback(InteropCallbackFunction.GetGlobalChannelNumber, new InteropCallback.Delegate_for_GetGlobalChannelNumber((session, channel) => 0));
            var controller = new Controller();
            // The callbacks are registered before Initialize and before any manager is added.
            controller.Initialize(callbacks, IntPtr.Zero);
            // Each ManagerCategory member is added and at once looked up again, and the concrete
            // type name is printed.
            foreach (ManagerCategory category in Enum.GetValues(typeof(ManagerCategory)))
            {
                controller.AddManager(Session, category);
                Console.WriteLine("AddManager({0}, {1}): GetManager gives {2}", Session, category, controller.GetManager(Session, category).GetType().Name);
            }

            // The cast throws InvalidCastException if the WC category gives anything other than a
            // WCManager.
            var webcam = (WCManager)controller.GetManager(Session, ManagerCategory.WC);
            IWCSettings kept = new WCSettings();
            // The Set callback keeps whatever settings it is given in kept and reports true; the
            // Get callback hands kept back, so both must be registered before the calls below.
            webcam.RegisterCallback(SettingsCallbackFunction.Set, new WCManager.Delegate_for_StoreSettings((session, settings) => { kept = settings; return true; }));
            webcam.RegisterCallback(SettingsCallbackFunction.Get, new WCManager.Delegate_for_RetrieveSettings(session => kept));
            var webcamSettings = new WCSettings();
            webcamSettings.Set(new WCSettingsData { DefWebCamName = "Front camera", ServerName = "server1" });
            Console.WriteLine("WC StoreSettings: {0}", webcam.StoreSettings(webcamSettings));
            Console.WriteLine("WC RetrieveSettings: {0} on {1}", webcam.RetrieveSettings().Get().DefWebCamName, webcam.RetrieveSettings().Get().ServerName);

            var usb = (UsbManager)controller.GetManager(Session, ManagerCategory.USB);
            var flash = (FlashManager)controller.GetManager(Session, ManagerCategory.Flash);
            // Unlike WC, no callbacks are registered here for USB or Flash before their settings
            // are stored or read. ToString throws if NewDevices is not Always, Ask or Ignore.
            Console.WriteLine("USB active: {0}, StoreSettings: {1}, new devices: {2}", usb.IsActive(), usb.StoreSettings(new UsbSettings()), UsbSettings.ToString(usb.RetrieveSettings().Get().NewDevices));
            Console.WriteLine("Flash active: {0}, feature: {1}, learn more: {2}", flash.IsActive(), flash.RetrieveSettings().Get().FeatureState, flash.RetrieveSettings().Get().LearnMoreURL);

            // Removing one category and then all of them is checked only by whether GetManager
            // returns null.
            controller.RemoveManager(Session, ManagerCategory.USB);
            Console.WriteLine("RemoveManager(USB): GetManager gives {0}", controller.GetManager(Session, ManagerCategory.USB) == null ? "null" : "a manager");
            controller.RemoveAll();
            Console.WriteLine("RemoveAll: GetManager(Flash) gives {0}", controller.GetManager(Session, ManagerCategory.Flash) == null ? "null" : "a manager");

            // 001: a timed cache.
            var cache = new TimedCache<string, string>(TimeSpan.FromMinutes(1));
            // Both calls use the same key with different factories, so the output shows whether
            // the second call reuses the first value within the one-minute span.
            Console.WriteLine("TimedCache GetOrCreate: {0}, then {1}", cache.GetOrCreate("key", key => "made once"), cache.GetOrCreate("key", key => "made twice"));

            // 002: a resource's subscription id written and read back through its handler.
            var handler = new BaseSubscriptionXmlComponent().GetElementHandlers().Find(h => h.PropertyName == SubscriptionExtensions.SubscriptionIdElement);
            // The id is written from this ResourceDto and read into a second one, so the value
            // read back comes only from the XML text. If no handler had that property name, Find
            // would give null and the handler calls would throw.
            var resource = new ResourceDto();
            resource.SetSubscriptionId("subscription-42");
            var xml = new StringWriter();
            // Without a declaration, xml holds just the element; disposing the writer flushes it
            // before xml is read below.
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                handler.ValueHandler.WriteToXml(writer, resource[handler.PropertyName], new XmlSerializerNamespaces());
            }
            var read = new ResourceDto();
            using (var reader = XmlReader.Create(new StringReader(xml.ToString())))
            {
                // MoveToContent puts the reader on the element, where ReadFromXml expects it.
                reader.MoveToContent();
                read[handler.PropertyName] = handler.ValueHandler.ReadFromXml(reader, new XmlSerializerNamespaces());
            }
            Console.WriteLine("Subscription written: {0}, read back: {1}", xml, read.GetSubscriptionId());

            // 005: a policy setting written and read.
            PolicyWriter.SetSetting<ExampleSettings>("Greeting", "hello from policy");
            // The setting is written before ExampleSettings is built, and CleanRegistry runs only
            // after it is disposed.
            using (var settings = new ExampleSettings())
            {
                PolicyResult result;
                string greeting = settings.FindSettingWithResult<string>("Greeting", out result);
                Console.WriteLine("Policy setting Greeting: {0} ({1})", greeting, result);
            }
            PolicyWriter.CleanRegistry<ExampleSettings>();

            // 003: an endpoints document written and read back.
            var endpoints = new EndpointsDto { Endpoints = new List<EndpointDto> { new EndpointDto { Id = "auth", Url = "https://store.example/auth", Capabilities = new List<string> { "tokens", "logon" } } } };
            EndpointDto endpoint = RoundTrip(endpoints).Endpoints[0];
            Console.WriteLine("Endpoint read back: {0} at {1}, capabilities: {2}", endpoint.Id, endpoint.Url, string.Join(", ", endpoint.Capabilities));

            // 004: a result document written and read back.
            AssignDesktopResultDto assigned = RoundTrip(AssignDesktopResultDto.CreateSuccessfulResult("PC01"));
            Console.WriteLine("AssignDesktop result read back: {0}, {1}", assigned.Status, assigned.NetbiosName);

            // 008: a list whose state changes.
            var list = new CollectionWithState<string>();
            var raised = new List<string>();
            list.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // Loading is assigned twice in a row, so the printed names show whether an unchanged
            // State raises PropertyChanged again.
            list.State = ListState.Loading;
            list.State = ListState.Loading;
            list.State = ListState.Loaded;
            Console.WriteLine("CollectionWithState Loading, Loading, Loaded: PropertyChanged raised {0}", string.Join(", ", raised));
        }

        /// <summary>
        /// Serializes to a string and reads it back with the same XmlSerializer, so the result is a
        /// new object built only from the XML. Members the serializer skips come back as their
        /// defaults.
        /// </summary>
        private static T RoundTrip<T>(T document)
        {
            var serializer = new XmlSerializer(typeof(T));
            var text = new StringWriter();
            serializer.Serialize(text, document);
            return (T)serializer.Deserialize(new StringReader(text.ToString()));
        }
    }
}
