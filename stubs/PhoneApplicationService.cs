// Stand-in for the phone's application service (Microsoft.Phone.Shell), which these machines
// lack. PhoneHost raises its events as the phone would; on Deactivated it also keeps State in
// a file, so that a program that ends while deactivated is restored at the next start.
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
        public ActivatedEventArgs(bool isApplicationInstancePreserved)
        {
            IsApplicationInstancePreserved = isApplicationInstancePreserved;
        }

        public bool IsApplicationInstancePreserved { get; private set; }
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        const string StateFilename = "PhoneApplicationState.xml";

        public static PhoneApplicationService Current { get; } = new PhoneApplicationService();

        /// <summary>
        /// Kept while the program runs, and across a deactivated exit.
        /// </summary>
        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>
        /// At the start: Activated, not preserved, with State read back when a deactivated run
        /// left it behind; else Launching.
        /// </summary>
        public void Start()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storage.FileExists(StateFilename))
                {
                    Launching?.Invoke(this, new LaunchingEventArgs());
                    return;
                }

                using (IsolatedStorageFileStream stream = storage.OpenFile(StateFilename, System.IO.FileMode.Open))
                {
                    foreach (XElement entry in XElement.Load(stream).Elements())
                    {
                        XmlSerializer serializer = new XmlSerializer(Type.GetType((string)entry.Attribute("Type")));
                        State[(string)entry.Attribute("Key")] = serializer.Deserialize(entry.Elements().First().CreateReader());
                    }
                }
            }

            RaiseActivated(false);
        }

        public void RaiseActivated(bool isApplicationInstancePreserved)
        {
            DeleteStateFile();
            Activated?.Invoke(this, new ActivatedEventArgs(isApplicationInstancePreserved));
        }

        /// <summary>
        /// Raises Deactivated, then writes State to the file, each value as XML of its type.
        /// </summary>
        public void RaiseDeactivated()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs());

            XElement root = new XElement("State");
            foreach (KeyValuePair<string, object> pair in State)
            {
                XDocument value = new XDocument();
                using (XmlWriter writer = value.CreateWriter())
                {
                    new XmlSerializer(pair.Value.GetType()).Serialize(writer, pair.Value);
                }

                root.Add(new XElement("Entry", new XAttribute("Key", pair.Key),
                    new XAttribute("Type", pair.Value.GetType().AssemblyQualifiedName), value.Root));
            }

            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = storage.CreateFile(StateFilename))
            {
                root.Save(stream);
            }
        }

        /// <summary>
        /// On a normal exit nothing is left to restore.
        /// </summary>
        public void DeleteStateFile()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(StateFilename))
                {
                    storage.DeleteFile(StateFilename);
                }
            }
        }
    }
}
