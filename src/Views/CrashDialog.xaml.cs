using System;
using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Shows the text of an exception that nothing handled.
    /// </summary>
    public partial class CrashDialog : Window
    {
        public CrashDialog(Exception exception)
        {
            InitializeComponent();
            DataContext = exception;
        }
    }
}
