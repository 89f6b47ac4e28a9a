using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Messages from ConfigureWebServerViewModel to its dialog, sent with Token.
    /// </summary>
    public static class ConfigureWebServerMessages
    {
        public static readonly object Token = new object();

        /// <summary>
        /// Asks the view to run StartInfo; the view hands the outcome back through Execute.
        /// </summary>
        public class LaunchConfiguration
        {
            private readonly Action<bool?> _callback;

            public LaunchConfiguration(ProcessStartInfo startInfo, Action<bool?> callback)
            {
                StartInfo = startInfo;
                _callback = callback;
            }

            public ProcessStartInfo StartInfo { get; }

            public async void Execute(Task<bool?> launch)
            {
                _callback(await launch);
            }
        }
    }
}
