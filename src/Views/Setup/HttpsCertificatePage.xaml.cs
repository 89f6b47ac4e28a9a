using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for HttpsCertificatePage.xaml
    /// </summary>
    public partial class HttpsCertificatePage : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the _installedMode radio button declared in the XAML.
        /// </summary>
        public HttpsCertificatePage()
        {
            InitializeComponent();
        }
    }
}
