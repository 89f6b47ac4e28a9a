using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Attached dependency properties enabling binding of the PasswordBox control
    /// </summary>
    public static class BindablePasswordBox
    {
        /// <summary>
        /// Identifies the BindablePasswordBox.Enabled dependency property
        /// </summary>
        /// <remarks>This property must be set to true on a PasswordBox in order to bind it</remarks>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(BindablePasswordBox),
            new PropertyMetadata(false, OnEnabledChanged));

        /// <summary>
        /// Identifies the BindablePasswordBox.Password dependency property
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached(
            "Password",
            typeof(SecureString),
            typeof(BindablePasswordBox),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the BindablePasswordBox.InsecurePassword dependency property
        /// </summary>
        public static readonly DependencyProperty InsecurePasswordProperty =
            DependencyProperty.RegisterAttached(
            "InsecurePassword",
            typeof(string),
            typeof(BindablePasswordBox),
            new PropertyMetadata());

        /// <summary>
        /// Gets the value of the BindablePasswordBox.Enabled attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        /// <remarks>This property must be set to true on a PasswordBox in order to bind it</remarks>
        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        /// <summary>
        /// Sets the value of the BindablePasswordBox.Enabled attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        /// <remarks>This property must be set to true on a PasswordBox in order to bind it</remarks>
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        /// <summary>
        /// Gets the value of the BindablePasswordBox.Password attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static SecureString GetPassword(DependencyObject obj)
        {
            return (SecureString)obj.GetValue(PasswordProperty);
        }

        /// <summary>
        /// Sets the value of the BindablePasswordBox.Password attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetPassword(DependencyObject obj, SecureString value)
        {
            obj.SetValue(PasswordProperty, value);
        }

        /// <summary>
        /// Gets the value of the BindablePasswordBox.InsecurePassword attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static string GetInsecurePassword(DependencyObject obj)
        {
            return (string)obj.GetValue(InsecurePasswordProperty);
        }

        /// <summary>
        /// Sets the value of the BindablePasswordBox.InsecurePassword attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetInsecurePassword(DependencyObject obj, string value)
        {
            obj.SetValue(InsecurePasswordProperty, value);
        }

        /// <summary>
        /// Enabled defaults to false and must change to true before any password flows out. The
        /// callback fires only on a real change, so PasswordChanged is subscribed once per
        /// false-to-true switch. Targets that are not a PasswordBox are rejected.
        /// </summary>
        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is PasswordBox passwordBox))
            {
                throw new ArgumentException(nameof(d));
            }

            if ((bool)e.NewValue)
            {
                passwordBox.PasswordChanged += OnPasswordChanged;
            }
            else
            {
                passwordBox.PasswordChanged -= OnPasswordChanged;
            }
        }

        private static void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // This reads e.Source rather than sender. PasswordChanged is routed, so the event's
            // source is assumed to be the PasswordBox itself.
            var passwordBox = (PasswordBox)e.Source;

            // Data flows only from the box outward. Password has no change callback, so setting it
            // from a view model never changes what the box holds.
            SetPassword(passwordBox, passwordBox.SecurePassword);

            // The plain-text string is produced only when something is bound to InsecurePassword,
            // so unbound uses never create one.
            if (BindingOperations.IsDataBound(passwordBox, InsecurePasswordProperty))
            {
                SetInsecurePassword(passwordBox, passwordBox.Password);
            }
        }
    }
}
