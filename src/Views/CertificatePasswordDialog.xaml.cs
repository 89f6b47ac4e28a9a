/*
 * Loads the dialog layout and focuses the password box once the window has loaded.
 */
using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    public partial class CertificatePasswordDialog : Window
    {
        public CertificatePasswordDialog()
        {
            InitializeComponent();
            Loaded += (o, e) => _passwordBox.Focus();
        }
    }
}
