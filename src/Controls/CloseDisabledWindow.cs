using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Attached dependency property enabling override of Window close behavior
    /// </summary>
    public static class CloseDisabledWindow
    {
        /// <summary>
        /// Identifies the CloseDisabledWindow.CanClose dependency property
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.RegisterAttached(
            "CanClose",
            typeof(bool),
            typeof(CloseDisabledWindow),
            new PropertyMetadata(true, OnCanCloseChanged));

        /// <summary>
        /// Gets the value of the CloseDisabledWindow.CanClose attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static bool GetCanClose(DependencyObject obj)
        {
            return (bool)obj.GetValue(CanCloseProperty);
        }

        /// <summary>
        /// Sets the value of the CloseDisabledWindow.CanClose attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetCanClose(DependencyObject obj, bool value)
        {
            obj.SetValue(CanCloseProperty, value);
        }

        /// <summary>
        /// CanClose defaults to true, so the first change is always to false. Targets other than
        /// Window are ignored.
        /// </summary>
        private static void OnCanCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Window window))
            {
                return;
            }

            NativeMethods.MF_FLAGS disabledEnabled;
            if ((bool)e.NewValue)
            {
                disabledEnabled = NativeMethods.MF_FLAGS.MF_BYCOMMAND;
                // Removing a handler that is not attached is a no-op in .NET events.
                window.Closing -= OnWindowClosingCancel;
            }
            else
            {
                disabledEnabled = NativeMethods.MF_FLAGS.MF_DISABLED;
                // Cancelling Closing blocks every close, including programmatic Close calls, not
                // only the title bar button.
                window.Closing += OnWindowClosingCancel;
            }

            var wih = new WindowInteropHelper(window);

            // Before the native window exists there is no system menu, so the change is applied
            // once the handle has been created.
            if (wih.Handle == IntPtr.Zero)
            {
                window.SourceInitialized += (sender, args) => NativeMethods.EnableMenuItem(
                    NativeMethods.GetSystemMenu(wih.Handle, false),
                    NativeMethods.SC_CLOSE,
                    NativeMethods.MF_FLAGS.MF_BYCOMMAND | disabledEnabled);
                return;
            }

            // MF_BYCOMMAND addresses the close item by its command ID. The second flag either adds
            // MF_DISABLED or nothing, and nothing leaves the item enabled.
            NativeMethods.EnableMenuItem(
                NativeMethods.GetSystemMenu(wih.Handle, false),
                NativeMethods.SC_CLOSE,
                NativeMethods.MF_FLAGS.MF_BYCOMMAND | disabledEnabled);
        }

        private static void OnWindowClosingCancel(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
