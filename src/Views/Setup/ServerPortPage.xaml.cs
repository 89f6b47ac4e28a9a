using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
    /// <summary>
    /// Interaction logic for ServerPortPage.xaml
    /// </summary>
    public partial class ServerPortPage : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the port text box declared in the XAML.
        /// </summary>
        public ServerPortPage()
        {
            InitializeComponent();
        }
    }
}
