using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Privavan.WindowsPhone.Music
{

    /// <summary>
    /// Provides a static accessor to an app's settings.
    /// </summary>
    public static class SettingsProvider
    {
        private static string _fileName = "settings.app";

        /// <summary>
        /// The loaded settings instance
        /// </summary>
        private static Settings _instance;

        /// <summary>
        /// Gets an instance of a settings object used
        /// to pass around application level settings.
        /// </summary>
        public static Settings Settings
        {
            get { return _instance; }
        }

        /// <summary>
        /// Loads the settings from isolated storage
        /// </summary>
        public static void Load()
        {
            var serializer = new XmlSerializer(typeof (Settings));

            var loadedFromFile = false;

            using (IsolatedStorageFile settingsFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream stream =
                    new IsolatedStorageFileStream(_fileName, FileMode.OpenOrCreate, settingsFile))
                {
                    if (stream.Length > 0)
                    {
                        _instance = serializer.Deserialize(stream) as Settings;
                        loadedFromFile = true;
                    }
                }
            }

            if (!loadedFromFile)
            {
                _instance = new Settings();
                Save();
            }
        }

        /// <summary>
        /// Saves the settings to Isolated storage
        /// </summary>
        public static void Save()
        {
            //use the app's isolate storage, not the site of origin for secure storage of data
            using (IsolatedStorageFile settingsFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var settingsStream = new MemoryStream();

                var serializer = new XmlSerializer(_instance.GetType());

                serializer.Serialize(settingsStream, _instance);

                //move to the begining of the stream
                settingsStream.Seek(0, SeekOrigin.Begin);

                using (settingsStream)
                {
                    using (var fileStream = settingsFile.CreateFile(_fileName))
                    {
                        if (fileStream == null)
                            throw new Exception();

                        var chunkSize = 1024*1024;
                        var chunk = 1024*1024;
                        var buffer = new byte[chunkSize];
                            
                        while (true)
                        {
                            int bytesRead = settingsStream.Read(buffer, 0, chunkSize);
                            if (bytesRead <= 0)
                            {
                                break;
                            }
                            int leftBytes = bytesRead;
                            while (leftBytes > 0)
                            {
                                fileStream.Write(buffer, 0, Math.Min(leftBytes, chunk));
                                leftBytes -= Math.Min(leftBytes, chunk);
                            }
                        }

                        fileStream.Close();
                    }
                }
            }
        }
    }
}
