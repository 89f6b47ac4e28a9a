using NationalInstruments.Web.ServerConfiguration.ViewModels;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;
using NationalInstruments.Web.ServerConfiguration.Views;
using NationalInstruments.Web.ServerConfiguration.Views.Setup;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace NationalInstruments.Web.ServerConfiguration
{
	public class App : Application, IComponentConnector
	{
		private Operations _operations;

		private readonly bool _readOnly;

		private readonly Options _options;

		private bool _contentLoaded;

		internal App(Operations operations, bool readOnly, Options options)
		{
			AppDomain.CurrentDomain.UnhandledException += delegate(object s, UnhandledExceptionEventArgs e)
			{
				new UnhandledExceptionReporter().ReportUnhandledException(e.ExceptionObject as Exception);
			};
			this._options = options;
			this._readOnly = readOnly;
			this._operations = operations;
			if (this._options.WindowOwner != 0)
			{
				WindowOwnerMediator.Default.PushNativeOwner(new IntPtr(this._options.WindowOwner));
			}
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			using (ServerConfiguration serverConfiguration = new ServerConfiguration(null, this._readOnly))
			{
				MainWindow mainWindow = new MainWindow();
				IMainWindowViewModel mainWindowViewModel = this.TryLoadConfiguration(serverConfiguration);
				mainWindow.DataContext = mainWindowViewModel;
				if (!mainWindowViewModel.IsServerConfigured && this._operations.HasFlag(Operations.Configuration))
				{
					this._operations |= Operations.SetupWizard;
				}
				if (this._operations.HasFlag(Operations.SetupWizard))
				{
					ISetupWizardViewModel setupWizardViewModel = mainWindowViewModel.CreateSetupWizard(true);
					new SetupWizard
					{
						DataContext = setupWizardViewModel
					}.ShowDialogWithOwner();
					if (setupWizardViewModel.Result == SetupResult.Cancel)
					{
						base.Shutdown(1);
						return;
					}
					if (setupWizardViewModel.Result == SetupResult.GoToAdvanced)
					{
						this._operations |= Operations.Configuration;
					}
				}
				if (this._operations.HasFlag(Operations.Configuration))
				{
					mainWindow.ShowWithOwner();
					Dispatcher.Run();
				}
				if (this._operations.HasFlag(Operations.Browse))
				{
					this.LaunchBrowser(mainWindowViewModel);
				}
				base.Shutdown();
			}
		}

		public static void FocusApplication()
		{
			Application.Current?.Dispatcher.BeginInvoke(new Action(delegate
			{
				Window owner = WindowOwnerMediator.Default.Owner;
				if (owner != null)
				{
					if (owner.WindowState == WindowState.Minimized)
					{
						owner.WindowState = WindowState.Normal;
					}
					owner.Activate();
					owner.Topmost = true;
					owner.Topmost = false;
				}
			}));
		}

		private IMainWindowViewModel TryLoadConfiguration(ServerConfiguration config)
		{
			if (this._operations.HasFlag(Operations.Repair))
			{
				App.RunRepair(config, null);
			}
			try
			{
				return config.Load(false);
			}
			catch (Exception ex) when (!(ex is UnauthorizedAccessException) && !this._operations.HasFlag(Operations.Repair))
			{
				bool? repaired = App.RunRepair(config, ex);
				if (repaired != true)
				{
					throw;
				}
				return config.Load(false);
			}
		}

		private static bool? RunRepair(ServerConfiguration config, Exception ex)
		{
			return new ApplicationLoadErrorDialog
			{
				DataContext = new ApplicationLoadErrorViewModel(config, ex)
			}.ShowDialogWithOwner();
		}

		private void LaunchBrowser(IMainWindowViewModel vm)
		{
			if (!vm.ServerControl.IsServerRunning)
			{
				if (this._operations.HasFlag(Operations.Configuration) || this._operations.HasFlag(Operations.SetupWizard))
				{
					return;
				}
				string parameter = (vm.IsServerConfigured ? string.Empty : Options.FormatArgument("setup"));
				bool? configured = new ConfigureWebServerDialog
				{
					DataContext = new ConfigureWebServerViewModel(parameter)
				}.ShowDialogWithOwner();
				if (configured == true)
				{
					vm.Revert();
				}
			}
			if (vm.ServerControl.IsServerRunning)
			{
				vm.ConfigurationSummary.LaunchBrowser(this._options.BrowseUri);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/SeldeVio;V1.0.0.0;component/app.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			this._contentLoaded = true;
		}
	}
}
