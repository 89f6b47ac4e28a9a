using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for PresetRecommendationPage.xaml
    /// </summary>
    public partial class PresetRecommendationPage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads PresetRecommendationPage.xaml; remove it and the page shows
        /// nothing.
        /// </summary>
        public PresetRecommendationPage()
        {
            InitializeComponent();
        }
    }
}
