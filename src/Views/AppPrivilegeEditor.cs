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
	public class AppPrivilegeEditor : UserControl, IComponentConnector
	{
		private bool _contentLoaded;

		public AppPrivilegeEditor()
		{
			InitializeComponent();
		}

		private void FocusOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			TextBox element = (TextBox)sender;
			if (element.IsVisible)
			{
				base.Dispatcher.BeginInvoke(new Action(delegate
				{
					element.Focus();
					element.SelectAll();
				}), DispatcherPriority.Input);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/SeldeVio;V1.0.0.0;component/views/appprivilegeeditor.xaml", UriKind.Relative);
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
			this._contentLoaded = true;
		}
	}
}
