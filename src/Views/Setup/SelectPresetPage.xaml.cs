using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for SelectPresetPage.xaml
    /// </summary>
    public partial class SelectPresetPage : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the presetHelp radio button declared in the XAML.
        /// </summary>
        public SelectPresetPage()
        {
            InitializeComponent();
        }
    }
}
