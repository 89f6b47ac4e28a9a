using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration;
using NationalInstruments.Web.ServerConfiguration.Views.Setup;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Interaction logic for ServerControl.xaml
    /// </summary>
    public partial class ServerControl : UserControl
    {
        public ServerControl()
        {
            // InitializeComponent loads ServerControl.xaml, which shows the server's status.
            InitializeComponent();
        }
    }
}
