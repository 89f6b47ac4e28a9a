/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    public partial class BusySpinner : UserControl
    {
        public BusySpinner()
        {
            InitializeComponent();
        }
    }
}
