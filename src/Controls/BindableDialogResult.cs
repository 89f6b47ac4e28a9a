using System;
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Attached dependency properties enabling Window.DialogResult binding
    /// </summary>
    public static class BindableDialogResult
    {
        /// <summary>
        /// Identifies the BindableDialogResult.Value dependency property
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached(
            "Value",
            typeof(bool?),
            typeof(BindableDialogResult),
            new PropertyMetadata(OnValueChanged));

        /// <summary>
        /// Identifies the BindableDialogResult.ClosedCommand dependency property
        /// </summary>
        public static readonly DependencyProperty ClosedCommandProperty =
            DependencyProperty.RegisterAttached(
            "ClosedCommand",
            typeof(ICommand),
            typeof(BindableDialogResult),
            new PropertyMetadata(OnClosedCommandChanged));

        /// <summary>
        /// Gets the value of the BindableDialogResult.Value attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static bool? GetValue(DependencyObject obj)
        {
            return (bool?)obj.GetValue(ValueProperty);
        }

        /// <summary>
        /// Sets the value of the BindableDialogResult.Value attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetValue(DependencyObject obj, bool? value)
        {
            obj.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Gets the value of the BindableDialogResult.ClosedCommand attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static ICommand GetClosedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ClosedCommandProperty);
        }

        /// <summary>
        /// Sets the value of the BindableDialogResult.ClosedCommand attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetClosedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ClosedCommandProperty, value);
        }

        /// <summary>
        /// Runs only when the bound value actually changes, so pushing the same result twice does
        /// nothing the second time. Targets other than Window are ignored.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                // Assigning DialogResult on a window shown with ShowDialog closes it; WPF throws
                // if the window was not shown as a dialog.
                window.DialogResult = e.NewValue as bool?;
            }
        }

        /// <summary>
        /// Each change of the command on a window adds one Closed subscription, and the handler
        /// below removes one when the window closes.
        /// </summary>
        private static void OnClosedCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                window.Closed += ExecuteWindowClosedCommand;
            }
        }

        private static void ExecuteWindowClosedCommand(object sender, EventArgs e)
        {
            if (!(sender is Window window))
            {
                return;
            }

            // The command is read at close time, so the latest value is used rather than the one
            // present when subscribing.
            ICommand command = GetClosedCommand(window);
            // Detached before executing, so the closed window no longer references this handler
            // even if the command throws.
            window.Closed -= ExecuteWindowClosedCommand;

            // Executed with a null parameter, and only when CanExecute(null) returns true. A null
            // command is skipped.
            if (command?.CanExecute(null) is true)
            {
                command.Execute(null);
            }
        }
    }
}
