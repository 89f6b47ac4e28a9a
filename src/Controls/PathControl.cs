/*
 * A templated content control that holds a file path and lets the user pick one with an
 * OpenFileDialog. OnApplyTemplate hooks the template's browse button. OnBrowse builds the dialog
 * from the Browse* properties and, when the user confirms, writes the chosen file name into Path.
 * Path binds two-way by default. EmptyContent is a separate object whose presence is mirrored into
 * the read-only HasEmptyContent flag, and IsReadOnly is stored but not read by this class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using NationalInstruments.Web.ServerConfiguration.Views;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Advertises the required part to designers and style authors, while OnApplyTemplate enforces
    /// it at run time.
    /// </summary>
    [TemplatePart(Name = PartBrowse, Type = typeof(ButtonBase))]
    public class PathControl : ContentControl
    {
        public const string PartBrowse = "PART_Browse";

        /// <summary>
        /// Held so its Click handler can be detached when a new template replaces the old one.
        /// </summary>
        private ButtonBase _browse;

        /// <summary>
        /// The key stays private so only this class can set HasEmptyContent, and outsiders get only
        /// the read-only HasEmptyContentProperty.
        /// </summary>
        private static readonly DependencyPropertyKey _hasEmptyContentKey = DependencyProperty.RegisterReadOnly(
            "HasEmptyContent", typeof(bool), typeof(PathControl), new PropertyMetadata(false));
        
        /// <summary>
        /// Each Browse* value is copied into a new dialog on every browse, so a change takes effect
        /// on the next click.
        /// </summary>
        public static readonly DependencyProperty BrowseDefaultExtProperty = DependencyProperty.Register(
            "BrowseDefaultExt", typeof(string), typeof(PathControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BrowseFilterProperty = DependencyProperty.Register(
            "BrowseFilter", typeof(string), typeof(PathControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BrowseInitialDirectoryProperty = DependencyProperty.Register(
            "BrowseInitialDirectory", typeof(string), typeof(PathControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BrowseTitleProperty = DependencyProperty.Register(
            "BrowseTitle", typeof(string), typeof(PathControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// No default value is given, so EmptyContent starts null, which matches HasEmptyContent's
        /// default of false.
        /// </summary>
        public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register(
            "EmptyContent", typeof(object), typeof(PathControl), new PropertyMetadata(OnEmptyContentChanged));

        public static readonly DependencyProperty HasEmptyContentProperty = _hasEmptyContentKey.DependencyProperty;

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(PathControl), new PropertyMetadata(false));

        /// <summary>
        /// Two-way by default, so a file picked in the dialog reaches a bound source without the
        /// binding setting Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path",
            typeof(string), typeof(PathControl), new FrameworkPropertyMetadata(string.Empty,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static PathControl()
        {
            // Points the default style key at this type, so WPF applies the theme style for
            // PathControl instead of ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PathControl),
                new FrameworkPropertyMetadata(typeof(PathControl)));
        }

        public string BrowseDefaultExt
        {
            get { return (string)GetValue(BrowseDefaultExtProperty); }
            set { SetValue(BrowseDefaultExtProperty, value); }
        }

        public string BrowseFilter
        {
            get { return (string)GetValue(BrowseFilterProperty); }
            set { SetValue(BrowseFilterProperty, value); }
        }

        public string BrowseInitialDirectory
        {
            get { return (string)GetValue(BrowseInitialDirectoryProperty); }
            set { SetValue(BrowseInitialDirectoryProperty, value); }
        }

        public string BrowseTitle
        {
            get { return (string)GetValue(BrowseTitleProperty); }
            set { SetValue(BrowseTitleProperty, value); }
        }

        public object EmptyContent
        {
            get { return GetValue(EmptyContentProperty); }
            set { SetValue(EmptyContentProperty, value); }
        }

        public bool HasEmptyContent
        {
            get { return (bool)GetValue(HasEmptyContentProperty); }
            // Must use the key, because calling SetValue with a read-only property throws.
            private set { SetValue(_hasEmptyContentKey, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without this, reapplying a template would leave the old button still raising
            // OnBrowse.
            if (_browse != null)
            {
                _browse.Click -= OnBrowse;
            }

            // FindName resolves the part in this control's template instance, and the as cast
            // yields null if the part is missing or is not a ButtonBase.
            _browse = Template.FindName(PartBrowse, this) as ButtonBase;

            if (_browse == null)
            {
                // A template without the part fails loudly here rather than leaving a control that
                // cannot browse.
                throw new NotSupportedException("PathControl templates require a browse button");
            }

            _browse.Click += OnBrowse;
        }

        private void OnBrowse(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                DefaultExt = BrowseDefaultExt,
                InitialDirectory = BrowseInitialDirectory,
                Filter = BrowseFilter,
                Title = BrowseTitle
            };

              bool? result = dialog.ShowDialogWithOwner();

            // Only an explicit true result updates Path, so null or false leaves the current path
            // untouched.
            if (result == true)
            {
                Path = dialog.FileName;
            }
        }

        /// <summary>
        /// Example: setting EmptyContent to a label makes HasEmptyContent true, and setting it back
        /// to null makes it false; Path plays no part in this.
        /// </summary>
        private static void OnEmptyContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PathControl)d).HasEmptyContent = (e.NewValue != null);
        }
    }
}
