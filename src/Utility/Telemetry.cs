using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Records usage as lines appended to a log in the user's local application data, in a folder
    /// named after the application. Nothing is written outside StartRecording and StopRecording.
    /// </summary>
    public static class Telemetry
    {
        private static readonly object Lock = new object();

        private static string _logPath;

        private static string _version;

        /// <summary>
        /// A null version records the program's own.
        /// </summary>
        public static IDisposable StartRecording(string applicationName, string version)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationName);
            Directory.CreateDirectory(folder);
            lock (Lock)
            {
                _version = version ?? typeof(Telemetry).Assembly.GetName().Version.ToString();
                _logPath = Path.Combine(folder, "usage.log");
            }
            return new Recording();
        }

        /// <summary>
        /// Writes one line with the event, the key as given and each public property of data.
        /// </summary>
        public static void RecordObject(string eventName, object data, string key)
        {
            string fields = string.Join("; ", data.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(data)));
            lock (Lock)
            {
                if (_logPath != null)
                {
                    File.AppendAllText(
                        _logPath,
                        string.Join("\t", DateTime.UtcNow.ToString("o"), _version, eventName, key, fields) + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Null stays null and a listed value stays as it is; anything else becomes its SHA-256 in hex.
        /// </summary>
        public static string HashUserValueIfNot(string value, string[] exceptions)
        {
            if (value == null || exceptions.Contains(value))
            {
                return value;
            }
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        public static void StopRecording()
        {
            lock (Lock)
            {
                _logPath = null;
            }
        }

        private sealed class Recording : IDisposable
        {
            public void Dispose()
            {
                StopRecording();
            }
        }
    }
}
