using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Attached dependency properties enabling focus enhancements
    /// </summary>
    public static class Focus
    {
        /// <summary>
        /// Identifies the DefaultFocusState dependency property
        /// </summary>
        public static readonly DependencyProperty DefaultFocusStateProperty =
            DependencyProperty.RegisterAttached(
            "DefaultFocusState",
            typeof(IInputElement),
            typeof(Focus),
            new PropertyMetadata(null, DefaultFocusStateChanged));

        /// <summary>
        /// Identifies the SaveAndRestoreFocus dependency property
        /// </summary>
        public static readonly DependencyProperty SaveAndRestoreFocusProperty =
            DependencyProperty.RegisterAttached(
            "SaveAndRestoreFocus",
            typeof(bool),
            typeof(Focus),
            new PropertyMetadata(false, SaveAndRestoreFocusChanged));

        /// <summary>
        /// Identifies the ShouldFocus dependency property
        /// </summary>
        public static readonly DependencyProperty ShouldFocusProperty =
            DependencyProperty.RegisterAttached(
            "ShouldFocus",
            typeof(bool),
            typeof(Focus),
            new PropertyMetadata(false, ShouldFocusChanged));

        /// <summary>
        /// Identifies the ShouldFocusOnce dependency property
        /// </summary>
        public static readonly DependencyProperty ShouldFocusOnceProperty =
            DependencyProperty.RegisterAttached(
            "ShouldFocusOnce",
            typeof(bool),
            typeof(Focus),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ShouldFocusOnceChanged));

        /// <summary>
        /// Identifies the SavedFocusState dependency property
        /// </summary>
        private static readonly DependencyProperty SavedFocusStateProperty =
            DependencyProperty.RegisterAttached(
            "SavedFocusState",
            typeof(IInputElement),
            typeof(Focus));

        /// <summary>
        /// Gets the value of the Focus.DefaultFocusState attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static IInputElement GetDefaultFocusState(DependencyObject obj)
        {
            return (IInputElement)obj.GetValue(DefaultFocusStateProperty);
        }

        /// <summary>
        /// Sets the value of the Focus.DefaultFocusState attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetDefaultFocusState(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(DefaultFocusStateProperty, value);
        }

        /// <summary>
        /// Gets the value of the Focus.SaveAndRestoreFocus attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static bool GetSaveAndRestoreFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(SaveAndRestoreFocusProperty);
        }

        /// <summary>
        /// Sets the value of the Focus.SaveAndRestoreFocus attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetSaveAndRestoreFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(SaveAndRestoreFocusProperty, value);
        }

        /// <summary>
        /// Gets the value of the Focus.ShouldFocus attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static bool GetShouldFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShouldFocusProperty);
        }

        /// <summary>
        /// Sets the value of the Focus.ShouldFocus attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetShouldFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(ShouldFocusProperty, value);
        }

        /// <summary>
        /// Gets the value of the Focus.ShouldFocusOnce attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        public static bool GetShouldFocusOnce(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShouldFocusOnceProperty);
        }

        /// <summary>
        /// Sets the value of the Focus.ShouldFocusOnce attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        public static void SetShouldFocusOnce(DependencyObject obj, bool value)
        {
            obj.SetValue(ShouldFocusOnceProperty, value);
        }

        /// <summary>
        /// Gets the value of the Focus.SavedFocusState attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read the property value</param>
        /// <returns>The property value of the DependencyObject</returns>
        private static IInputElement GetSavedFocusState(DependencyObject obj)
        {
            return (IInputElement)obj.GetValue(SavedFocusStateProperty);
        }

        /// <summary>
        /// Sets the value of the Focus.SavedFocusState attached property for the specified DependencyObject
        /// </summary>
        /// <param name="obj">The DependencyObject to which to set the property value</param>
        /// <param name="value">The property value to set</param>
        private static void SetSavedFocusState(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(SavedFocusStateProperty, value);
        }

        /// <summary>
        /// Focus moves to a newly set default only when nothing else claims it. The value must be
        /// non-null, no focus may be saved from an earlier hide, the element must be visible, and
        /// nothing may already be focused in its scope.
        /// </summary>
        private static void DefaultFocusStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var visual = d as UIElement;

            if (e.NewValue is null ||
                GetSavedFocusState(d) != null ||
                visual?.IsVisible != true ||
                FocusManager.GetFocusedElement(visual) != null)
            {
                return;
            }

            // Queued at Input priority so focus is applied after pending layout. For a property
            // callback, CurrentDispatcher is the dispatcher of the element's own thread.
            Dispatcher.CurrentDispatcher.BeginInvoke(
                new Func<bool>(((IInputElement)e.NewValue).Focus),
                DispatcherPriority.Input);

            // if the new default focus state is a control which isn't a tab stop,
            // then it is likely an edit box and actual focus needs to be pushed
            // to an editable field within it
            if (e.NewValue is Control control && !control.IsTabStop)
            {
                // This is queued at the same priority after the Focus call, so it runs after it.
                // Next moves to the next element in tab order, normally one inside the control.
                var request = new TraversalRequest(FocusNavigationDirection.Next);
                Dispatcher.CurrentDispatcher.BeginInvoke(
                    new Func<TraversalRequest, bool>(control.MoveFocus),
                    DispatcherPriority.Input,
                    request);
            }
        }

        /// <summary>
        /// Targets that are not a UIElement are ignored. The callback fires only on a real change,
        /// so handlers are added once per enable.
        /// </summary>
        private static void SaveAndRestoreFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement visual))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // The element has to be a focus scope so FocusManager keeps a focused element for
                // it, which the hide and show handlers read.
                FocusManager.SetIsFocusScope(d, true);
                visual.GotKeyboardFocus += SaveAndRestoreGotKeyboardFocus;
                visual.IsVisibleChanged += SaveAndRestoreIsVisibleChanged;
            }
            else
            {
                // Turning the option off also removes focus scope status, even if it was set
                // elsewhere.
                FocusManager.SetIsFocusScope(d, false);
                visual.GotKeyboardFocus -= SaveAndRestoreGotKeyboardFocus;
                visual.IsVisibleChanged -= SaveAndRestoreIsVisibleChanged;
            }
        }

        /// <summary>
        /// GotKeyboardFocus bubbles, so this runs for focus changes anywhere inside an enabled
        /// element.
        /// </summary>
        private static void SaveAndRestoreGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // walk up the tree starting at the element that has focus
            // redirect focus to all matching focus scopes
            // halt upon the containing element if it stops propagation
            // or upon a non-visual element
            var target = e.NewFocus as DependencyObject;

            while (target != null)
            {
                if (FocusManager.GetIsFocusScope(target))
                {
                    FocusManager.SetFocusedElement(target, e.NewFocus);

                    // The first scope without SaveAndRestoreFocus, such as a window, still records
                    // the element and then ends the walk.
                    if (!GetSaveAndRestoreFocus(target))
                    {
                        break;
                    }
                }

                // VisualTreeHelper.GetParent throws for objects that are neither Visual nor
                // Visual3D, so the walk stops at the first non-Visual.
                if (!(target is Visual))
                {
                    break;
                }

                target = VisualTreeHelper.GetParent(target);
            }
        }

        /// <summary>
        /// Hiding records the scope's focused element, and showing refocuses it, falling back to
        /// DefaultFocusState. The saved value stays after a restore and is overwritten on the next
        /// hide, possibly with null.
        /// </summary>
        private static void SaveAndRestoreIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is UIElement visual))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                IInputElement element = GetSavedFocusState(visual) ?? GetDefaultFocusState(visual);
                if (element != null)
                {
                    // Focus is deferred because the element may not accept it until it has been
                    // laid out as visible.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Func<bool>(element.Focus), DispatcherPriority.Input);
                }
            }
            else
            {
                // Once this holds a value, later DefaultFocusState changes no longer move focus.
                SetSavedFocusState(visual, FocusManager.GetFocusedElement(visual));
            }
        }

        private static void ShouldFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ApplyFocusChange(d, e, false);
        }

        private static void ShouldFocusOnceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ApplyFocusChange(d, e, true);
        }

        /// <summary>
        /// Only a change to true has an effect; false does nothing. Callbacks need a real change,
        /// so ShouldFocus must go back to false before setting it to true focuses again.
        /// </summary>
        private static void ApplyFocusChange(DependencyObject d, DependencyPropertyChangedEventArgs e, bool reset)
        {
            var target = d as UIElement;

            if ((bool)e.NewValue && target != null)
            {
                // Do focus at input priority to correct for delayed activation due to layout
                target.Dispatcher.BeginInvoke(new Func<bool>(target.Focus), DispatcherPriority.Input);

                // If target is a control which isn't a tab stop, then it is likely an edit
                // box and actual focus needs to be pushed to an editable field within it
                if (target is Control control && !control.IsTabStop)
                {
                    var request = new TraversalRequest(FocusNavigationDirection.Next);
                    target.Dispatcher.BeginInvoke(new Func<TraversalRequest, bool>(control.MoveFocus), DispatcherPriority.Input, request);
                }

                if (reset)
                {
                    target.Dispatcher.BeginInvoke(new Action<DependencyObject, bool>(SetShouldFocusOnce), DispatcherPriority.Input, d, false);
                }
            }
        }
    }
}
