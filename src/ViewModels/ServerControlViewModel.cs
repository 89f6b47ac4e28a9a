/*
 * Checks whether anything accepts connections on localhost at the configured port. Refresh runs
 * the check synchronously and is called each time the main window reloads the settings.
 */
using System.Net.Sockets;
using GalaSoft.MvvmLight;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Whether the web server answers: something accepts a connection on the configured port.
    /// </summary>
    public class ServerControlViewModel : ViewModelBase
    {
        private readonly MainWindowViewModel _main;

        private bool _isServerRunning;

        public ServerControlViewModel(MainWindowViewModel main)
        {
            _main = main;
        }

        public bool IsServerRunning
        {
            get { return _isServerRunning; }
            private set { Set(ref _isServerRunning, value); }
        }

        public void Refresh()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    // Connect blocks until the connection is accepted or refused. The connection
                    // is closed at once, since only its success matters.
                    client.Connect("localhost", _main.Settings.Port);
                }
                IsServerRunning = true;
            }
            catch (SocketException)
            {
                // A refused or failed connection counts as not running.
                IsServerRunning = false;
            }
        }
    }
}
