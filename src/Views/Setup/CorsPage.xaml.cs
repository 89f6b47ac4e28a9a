/*
 * Constructs a WPF user control and loads its layout from the matching XAML.
 */
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for CorsPage.xaml
    /// </summary>
    public partial class CorsPage : UserControl
    {
        public CorsPage()
        {
            // Skipping this call leaves the control with no content.
            InitializeComponent();
        }
    }
}
