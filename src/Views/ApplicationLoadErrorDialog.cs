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
	public class ApplicationLoadErrorDialog : Window, IComponentConnector
	{
		private bool _contentLoaded;

		public ApplicationLoadErrorDialog()
		{
			InitializeComponent();
		}

		private void OnReportExpanded(object sender, RoutedEventArgs e)
		{
			base.SizeToContent = SizeToContent.Manual;
			base.ResizeMode = ResizeMode.CanResizeWithGrip;
			base.Height = 400.0;
		}

		private void OnReportCollapsed(object sender, RoutedEventArgs e)
		{
			base.Width = 500.0;
			base.Height = double.NaN;
			base.ResizeMode = ResizeMode.CanMinimize;
			base.Dispatcher.BeginInvoke(new Action(delegate
			{
				base.SizeToContent = SizeToContent.Height;
			}), DispatcherPriority.Render);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!this._contentLoaded)
			{
				this._contentLoaded = true;
				Uri resourceLocator = new Uri("/SeldeVio;V1.0.0.0;component/views/applicationloaderrordialog.xaml", UriKind.Relative);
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
				((Expander)target).Expanded += OnReportExpanded;
				((Expander)target).Collapsed += OnReportCollapsed;
			}
			else
			{
				this._contentLoaded = true;
			}
		}
	}
}
