/*
 * WPF user control whose content is defined entirely by its paired XAML markup.
 */
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for AdminPasswordPage.xaml
    /// </summary>
    public partial class AdminPasswordPage : UserControl
    {
        public AdminPasswordPage()
        {
            // Loads the XAML markup; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
