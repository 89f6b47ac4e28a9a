using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for SummaryPage.xaml
    /// </summary>
    public partial class SummaryPage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads SummaryPage.xaml; remove it and the page shows nothing.
        /// </summary>
        public SummaryPage()
        {
            InitializeComponent();
        }
    }
}
