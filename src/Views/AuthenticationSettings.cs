using NationalInstruments.Web.ServerConfiguration.ViewModels;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Markup;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
	public class AuthenticationSettings : UserControl, IComponentConnector
	{
		private PasswordBox _adminPassword;

		private PasswordBox _confirmAdminPassword;

		private TextBox _domainTextBox;

		private PasswordBox _ldapPasswordBox;

		private TextBlock _oidcWarning;

		private bool _contentLoaded;

		public AuthenticationSettings()
		{
			InitializeComponent();
			base.DataContextChanged += OnDataContextChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			IAuthenticationSettingsViewModel oldViewModel = e.OldValue as IAuthenticationSettingsViewModel;
			IAuthenticationSettingsViewModel newViewModel = e.NewValue as IAuthenticationSettingsViewModel;
			if (oldViewModel != null)
			{
				oldViewModel.LdapPasswordCleared -= OnLdapPasswordCleared;
			}
			if (newViewModel != null)
			{
				newViewModel.LdapPasswordCleared += OnLdapPasswordCleared;
			}
		}

		private void OnLdapPasswordCleared(object sender, EventArgs e)
		{
			_ldapPasswordBox.Clear();
		}

		private void OnSingleDomainChecked(object sender, RoutedEventArgs e)
		{
			base.Dispatcher.BeginInvoke(new Action(delegate
			{
				_domainTextBox.Focus();
				_domainTextBox.SelectAll();
			}), DispatcherPriority.Input);
		}

		private void OnShowLdapPassword(object sender, RoutedEventArgs e)
		{
			base.Dispatcher.BeginInvoke(new Func<bool>(_ldapPasswordBox.Focus), DispatcherPriority.Input, null);
		}

		private void OnChangeAdminPasswordChecked(object sender, RoutedEventArgs e)
		{
			_adminPassword.Clear();
			_confirmAdminPassword.Clear();
			base.Dispatcher.BeginInvoke(new Func<bool>(_adminPassword.Focus), DispatcherPriority.Input);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/SeldeVio;V1.0.0.0;component/views/authenticationsettings.xaml", UriKind.Relative);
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
			switch (connectionId)
			{
			case 1:
				this._adminPassword = (PasswordBox)target;
				break;
			case 2:
				this._confirmAdminPassword = (PasswordBox)target;
				break;
			case 3:
				this._domainTextBox = (TextBox)target;
				break;
			case 4:
				this._ldapPasswordBox = (PasswordBox)target;
				break;
			case 5:
				((Button)target).Click += OnShowLdapPassword;
				break;
			case 6:
				this._oidcWarning = (TextBlock)target;
				break;
			default:
				this._contentLoaded = true;
				break;
			}
		}
	}
}
