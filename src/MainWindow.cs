using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using NationalInstruments.Web.ServerConfiguration.Views;
using NationalInstruments.Web.ServerConfiguration.Views.Setup;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace NationalInstruments.Web.ServerConfiguration
{
	public class MainWindow : Window, IComponentConnector
	{
		internal ItemsControl ApplicationList;

		private bool _contentLoaded;

		public MainWindow()
		{
			InitializeComponent();
			Messenger
				.Default
				.Register<MainViewModelMessages.ShowConfigurationErrors>(this, MainViewModelMessages.Token, OnShowConfigurationErrors);
			Messenger
				.Default
				.Register<MainViewModelMessages.ShowPresetWizard>(this, MainViewModelMessages.Token, OnShowPresetWizard);
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			Messenger.Default.Unregister(this);
		}

		private void OnShowConfigurationErrors(MainViewModelMessages.ShowConfigurationErrors msg)
		{
			new ConfigurationErrorsDialog
			{
				DataContext = msg.Errors
			}.ShowDialogWithOwner();
		}

		private void OnShowPresetWizard(MainViewModelMessages.ShowPresetWizard msg)
		{
			SetupWizard setupWizard = new SetupWizard
			{
				DataContext = msg.Configuration.CreateSetupWizard(msg.ExitOnCancel)
			};
			if (msg.ExitOnCancel)
			{
				setupWizard.Closing += this.PresetWizardClosing;
			}
			setupWizard.ShowDialogWithOwner();
		}

		private void PresetWizardClosing(object sender, CancelEventArgs e)
		{
			Window window = sender as Window;
			if (window != null)
			{
				if (window.DialogResult != true)
				{
					Application.Current.Shutdown();
				}
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/SeldeVio;V1.0.0.0;component/mainwindow.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal Delegate _CreateDelegate(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 1)
			{
				this.ApplicationList = (ItemsControl)target;
			}
			else
			{
				this._contentLoaded = true;
			}
		}
	}
}
