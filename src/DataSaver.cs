using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Wall_Jumper
{
    /// <summary>
    /// Saves and loads one value by name in the application's isolated storage, as XML.
    /// </summary>
    public class DataSaver<T>
    {
        public void SaveMyData(T value, string name)
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = storage.CreateFile(name))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        /// <summary>
        /// Returns the saved value, or the default (null for a string) when there is none.
        /// </summary>
        public T LoadMyData(string name)
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storage.FileExists(name))
                {
                    return default(T);
                }

                using (IsolatedStorageFileStream stream = storage.OpenFile(name, FileMode.Open))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
        }
    }
}
