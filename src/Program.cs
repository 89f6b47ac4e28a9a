/*
 * Reads the command-line options, picks the work to do and starts the WPF App. With no arguments,
 * a named event lets only one copy run, and a second launch tells the first one to bring its
 * window forward. The options become Operations flags, a read-only switch and a splash-screen
 * choice. Startup usage is recorded inside a telemetry scope, and that scope stays open while the
 * App runs.
 */
using CommandLine;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.Views;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace NationalInstruments.Web.ServerConfiguration
{
	public static class Program
	{
		private const string EventWaitHandleId = "Local\\ni_web_server_config_instance_opened";

		private static EventWaitHandle _waitHandle;

		[STAThread]
		public static void Main(string[] args)
		{
			Options options = new Options();
			if (args.Length != 0)
			{
				if (!Parser.Default.ParseArguments(args, options))
				{
					// If the arguments fail to parse, the defaults are used, so bad arguments
					// still open the normal configuration window.
					options = new Options();
				}
			}
			else if (!Program.TryCreateNewInstance())
			{
				// Another process already owns the event and has just been told to focus its
				// window, so this one exits.
				return;
			}
			bool showSplashScreen = true;
			bool readOnly = false;
			Operations operations = Operations.Configuration;
			// The checks run in order, and a later one overrides what an earlier one set. For
			// example, BrowseUri with RunSetup gives Browse|SetupWizard, not read-only, with the
			// splash screen shown.
			if (options.BrowseUri != null)
			{
				showSplashScreen = false;
				readOnly = true;
				operations |= Operations.Browse;
				operations &= ~Operations.Configuration;
			}
			if (options.RunRepair)
			{
				showSplashScreen = true;
				readOnly = false;
				operations |= Operations.Repair;
			}
			if (options.RunSetup)
			{
				showSplashScreen = true;
				readOnly = false;
				operations |= Operations.SetupWizard;
				operations &= ~Operations.Configuration;
			}
			if (showSplashScreen)
			{
				// Show(false) keeps the splash open until something closes it, so it is handed to
				// WindowOwnerMediator.
				SplashScreen splashScreen = new SplashScreen("Images\\splash.png");
				splashScreen.Show(false);
				WindowOwnerMediator.Default.Splash = splashScreen;
			}
			using (Utility.Telemetry.StartRecording("Contoso Web Server Configuration", null))
			{
				Program.LogStartupUsage(options);
				App app = new App(operations, readOnly, options);
				// InitializeComponent loads app.xaml before Run starts the dispatcher and raises
				// OnStartup.
				app.InitializeComponent();
				app.Run();
			}
		}

		private static bool TryCreateNewInstance()
		{
			bool createdNew;
			// The static field keeps the event object alive for the waiting thread. The returned
			// flag tells whether this call created the event.
			Program._waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, Program.EventWaitHandleId, out createdNew);
			if (!createdNew)
			{
				Program._waitHandle.Set();
				return false;
			}
			// This thread runs only in the first process.
			new Thread(new ThreadStart(Program.EventWaitHandler)).Start();
			return true;
		}

		private static void EventWaitHandler()
		{
			// As a background thread, it does not keep the process alive after the App shuts down.
			Thread.CurrentThread.IsBackground = true;
			// AutoReset means each Set from another launch wakes exactly one WaitOne.
			// FocusApplication then posts the focus work to the UI dispatcher.
			while (Program._waitHandle.WaitOne())
			{
				App.FocusApplication();
			}
		}

		private static void LogStartupUsage(Options options)
		{
			// Options still at their default become null. The browse URI goes through
			// HashUserValueIfNot before it is recorded.
			var usage = new
			{
				Browse = Utility.Telemetry.HashUserValueIfNot(options.BrowseUri?.ToString(), new string[] { "/" }),
				Repair = Program.DefaultToNull<bool>(options.RunRepair),
				Setup = Program.DefaultToNull<bool>(options.RunSetup),
				WindowOwner = Program.DefaultToNull<int>(options.WindowOwner)
			};
			// Nothing is recorded when every option is at its default.
			if (usage.Browse != null || usage.Repair.HasValue || usage.Setup.HasValue || usage.WindowOwner.HasValue)
			{
				Utility.Telemetry.RecordObject("NIWS_GUI_OPTIONS", usage, "]PabN_XVZcPY]Z");
			}
		}

		private static T? DefaultToNull<T>(T option) where T : struct
		{
			// For example, false becomes null and true stays true, and a WindowOwner of 0 becomes
			// null while 1234 stays 1234.
			if (Comparer<T>.Default.Compare(option, default(T)) == 0)
			{
				return null;
			}
			return option;
		}
	}
}
