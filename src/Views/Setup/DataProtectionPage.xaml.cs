using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for DataProtectionPage.xaml
    /// </summary>
    public partial class DataProtectionPage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads DataProtectionPage.xaml; remove it and the page shows nothing.
        /// </summary>
        public DataProtectionPage()
        {
            InitializeComponent();
        }
    }
}
