/*
 * Handles a crash report. It stops telemetry recording, then shows a CrashDialog for the
 * exception. If showing it with an owner window throws, it shows the dialog without one.
 */
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.Views;
using System;
using System.Windows;
using System.CodeDom.Compiler;

namespace NationalInstruments.Web.ServerConfiguration
{
	public class UnhandledExceptionReporter : MarshalByRefObject
	{
		public void ReportUnhandledException(Exception ex)
		{
			TryLogUsage();
			CrashDialog crashDialog = new CrashDialog(ex);
			try
			{
				crashDialog.ShowDialogWithOwner();
			}
			catch (Exception)
			{
				crashDialog.ShowDialog();
			}
		}

		private static void TryLogUsage()
		{
			try
			{
				// Any exception from telemetry is discarded so the crash dialog still appears.
				Utility.Telemetry.StopRecording();
			}
			catch
			{
			}
		}
	}
}
