/*
 * Code-behind holding only a constructor, so the page's layout comes from its XAML.
 */
using System.Windows.Controls;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for AdminUsersPage.xaml
    /// </summary>
    public partial class AdminUsersPage : UserControl
    {
        public AdminUsersPage()
        {
            // This must run first so the elements declared in the markup exist.
            InitializeComponent();
        }
    }
}
