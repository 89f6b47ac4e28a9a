using System;
using System.ComponentModel;
using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views.Setup
{
	/// <summary>
	/// Interaction logic for SetupWizard.xaml
	/// </summary>
	public partial class SetupWizard : Window
	{
        /// <summary>
        /// The wizard's owner is hidden once it first renders and shown again when it closes,
        /// unless the close is cancelled.
        /// </summary>
        public SetupWizard()
		{
			InitializeComponent();
			ContentRendered += OnFirstContentRendered;
		}

		private void OnFirstContentRendered(object sender, EventArgs e)
		{
			// need to use this event otherwise doesn't work on Win7 64-bit
			ContentRendered -= OnFirstContentRendered;
            // Owner may be null when the wizard is shown without a parent window, so hiding is
            // skipped.
            Owner?.Hide();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// A cancelled close leaves the wizard open, so the owner must stay hidden.
			if (!e.Cancel)
			{
				// keep working around the fact that WPF doesn't fire this event in all cases
				ContentRendered -= OnFirstContentRendered;
				Owner?.Show();
			}
		}

		private void OnCloseClick(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a window opened with ShowDialog, which runs OnClosing.
			DialogResult = false;
		}
	}
}
