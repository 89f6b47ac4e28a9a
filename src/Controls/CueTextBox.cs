using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NationalInstruments.Web.ServerConfiguration.Converters;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A text box with a cue indicating expected user input when empty
    /// </summary>
    public class CueTextBox : TextBox
    {
        /// <summary>
        /// Identifies the Cue dependency property
        /// </summary>
        public static readonly DependencyProperty CueProperty =
            DependencyProperty.Register("Cue", typeof(object), typeof(CueTextBox));

        /// <summary>
        /// Identifies the CueStyle dependency property
        /// </summary>
        public static readonly DependencyProperty CueStyleProperty =
            DependencyProperty.Register("CueStyle", typeof(Style), typeof(CueTextBox));

        /// <summary>
        /// Identifies the IsCueVisible dependency property
        /// </summary>
        public static readonly DependencyProperty IsCueVisibleProperty =
            DependencyProperty.Register(
            "IsCueVisible",
            typeof(bool),
            typeof(CueTextBox),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Initializes the CueTextBox class
        /// </summary>
        static CueTextBox()
        {
            // Makes WPF look up the default style keyed by CueTextBox instead of TextBox.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CueTextBox),
                new FrameworkPropertyMetadata(typeof(CueTextBox)));
        }

        /// <summary>
        /// Gets or sets the content shown as a cue on the TextBox
        /// </summary>
        public object Cue
        {
            get
            {
                return GetValue(CueProperty);
            }

            set
            {
                SetValue(CueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style applied to the cue content presenter
        /// </summary>
        public Style CueStyle
        {
            get
            {
                return (Style)GetValue(CueStyleProperty);
            }

            set
            {
                SetValue(CueStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cue is visible on the TextBox
        /// </summary>
        public bool IsCueVisible
        {
            get
            {
                return (bool)GetValue(IsCueVisibleProperty);
            }

            set
            {
                SetValue(IsCueVisibleProperty, value);
            }
        }

        /// <summary>
        /// Builds the visual tree for the CueTextBox when a new template is applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call comes first so the template's named parts can be found below.
            base.OnApplyTemplate();

            // TextBox templates host the editable text in the part named PART_ContentHost. Without
            // it there is nowhere to place the cue, so this throws.
            var contentHost = GetTemplateChild("PART_ContentHost");
            if (contentHost is null)
            {
                throw new InvalidOperationException("Expected a content host in the control template");
            }

            // construct a cue grid containing a content presenter and original host
            UIElement content;
            // VerticalAlignment is copied once from VerticalContentAlignment here. Later changes
            // to that property do not reach the grid.
            var grid = new Grid { VerticalAlignment = VerticalContentAlignment };
            var presenter = new ContentPresenter();

            // update the template content host to contain the cue grid
            var scrollViewer = contentHost as ScrollViewer;
            // The host's existing child is moved into the grid, which takes its place. Only
            // ScrollViewer and Decorator hosts are supported; anything else throws.
            if (scrollViewer != null)
            {
                // If the content is not a UIElement, this is null and adding it to the grid below
                // throws.
                content = scrollViewer.Content as UIElement;
                scrollViewer.Content = grid;
            }
            else
            {
                var decorator = contentHost as Decorator;
                if (decorator != null)
                {
                    content = decorator.Child;
                    decorator.Child = grid;
                }
                else
                {
                    throw new InvalidOperationException("Unexpected content host type in the control template");
                }
            }

            grid.Children.Add(content);
            // Added after the text content so the cue draws on top of it in the shared grid cell.
            grid.Children.Add(presenter);

            // bind the cue properties to those of the cue presenter
            BindingOperations.SetBinding(
                presenter,
                ContentPresenter.ContentProperty,
                new Binding { Path = new PropertyPath("Cue"), Source = this });

            BindingOperations.SetBinding(
                presenter,
                StyleProperty,
                new Binding { Path = new PropertyPath("CueStyle"), Source = this });

            // IsCueVisible mirrors whether the presenter's Visibility equals Visible, so whatever
            // sets that visibility, for example CueStyle, decides it. This binding replaces any
            // binding or value set on IsCueVisible earlier.
            BindingOperations.SetBinding(
                this,
                IsCueVisibleProperty,
                new Binding
                {
                    Path = new PropertyPath("Visibility"),
                    Source = presenter,
                    Converter = new EqualityConverter(),
                    ConverterParameter = Visibility.Visible,
                });
        }
    }
}
