using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for ClientAccessPage.xaml
    /// </summary>
    public partial class ClientAccessPage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads ClientAccessPage.xaml; remove it and the page shows nothing.
        /// </summary>
        public ClientAccessPage()
        {
            InitializeComponent();
        }
    }
}
