using System;
using System.IO;
using System.Xml.Serialization;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// The web server's configuration file. It is opened when first read and held until Dispose:
    /// shared when read-only, opened for reading and writing otherwise, so a user without rights
    /// gets an UnauthorizedAccessException.
    /// </summary>
    public class ServerConfiguration : IDisposable
    {
        private const string FileName = "configuration.xml";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ServerSettings));

        private readonly string _path;

        private FileStream _stream;

        /// <summary>
        /// A null directory is the web server's folder in the common application data.
        /// </summary>
        public ServerConfiguration(string directory, bool readOnly)
        {
            directory = directory ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Web Server");
            _path = Path.Combine(directory, FileName);
            IsReadOnly = readOnly;
        }

        public bool IsReadOnly { get; }

        /// <summary>
        /// No file, or an empty one, gives the defaults, not configured; a file that holds no
        /// settings throws.
        /// </summary>
        public ServerSettings Read()
        {
            FileStream stream = Open();
            if (stream == null || stream.Length == 0)
            {
                return new ServerSettings();
            }
            stream.Position = 0;
            return (ServerSettings)Serializer.Deserialize(stream);
        }

        public void Save(ServerSettings settings)
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException("The configuration is open read-only.");
            }
            FileStream stream = Open();
            stream.SetLength(0);
            Serializer.Serialize(stream, settings);
            stream.Flush(true);
        }

        /// <summary>
        /// Saves the defaults first when reset is true.
        /// </summary>
        public IMainWindowViewModel Load(bool reset)
        {
            if (reset)
            {
                Save(new ServerSettings());
            }
            return new MainWindowViewModel(this, Read());
        }

        public void Dispose()
        {
            _stream?.Dispose();
            _stream = null;
        }

        private FileStream Open()
        {
            if (_stream == null)
            {
                if (IsReadOnly)
                {
                    if (!File.Exists(_path))
                    {
                        return null;
                    }
                    _stream = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_path));
                    _stream = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                }
            }
            return _stream;
        }
    }
}
