using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for NetworkTypePage.xaml
    /// </summary>
    public partial class NetworkTypePage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads NetworkTypePage.xaml; remove it and the page shows nothing.
        /// </summary>
        public NetworkTypePage()
        {
            InitializeComponent();
        }
    }
}
