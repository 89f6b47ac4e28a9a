/*
 * Shows WPF windows and common dialogs so that each new one is owned by the newest window tracked
 * in WindowOwnerMediator.Default, or else by its native owner handle. Every entry point first
 * closes the splash screen. Only windows, not common dialogs, are then tracked, so each becomes
 * the owner of whatever opens next until it closes.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Shows windows and dialogs owned through WindowOwnerMediator.Default.
    /// </summary>
    public static class WindowOwnerExtensions
    {
        public static bool? ShowDialogWithOwner(this Window window)
        {
            Prepare(window);
            // The window was tracked before this blocking call, so dialogs opened from inside it
            // get it as their owner.
            return window.ShowDialog();
        }

        public static void ShowWithOwner(this Window window)
        {
            Prepare(window);
            window.Show();
        }

        public static bool? ShowDialogWithOwner(this CommonDialog dialog)
        {
            WindowOwnerMediator mediator = WindowOwnerMediator.Default;
            mediator.CloseSplash();
            Window owner = mediator.Owner;
            return owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
        }

        private static void Prepare(Window window)
        {
            WindowOwnerMediator mediator = WindowOwnerMediator.Default;
            mediator.CloseSplash();
            Window owner = mediator.Owner;
            if (owner != null)
            {
                window.Owner = owner;
            }
            else if (mediator.NativeOwner != IntPtr.Zero)
            {
                // WindowInteropHelper sets the owner by Win32 handle. This is used only when no
                // tracked WPF window is open and a native owner was pushed.
                new WindowInteropHelper(window).Owner = mediator.NativeOwner;
            }
            mediator.Track(window);
        }
    }
}
