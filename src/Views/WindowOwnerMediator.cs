using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Keeps what a new window is owned by: the newest open window shown through the
    /// ...WithOwner extensions, else the native window given with --owner.
    /// </summary>
    public class WindowOwnerMediator
    {
        private readonly List<Window> _windows = new List<Window>();

        public static WindowOwnerMediator Default { get; } = new WindowOwnerMediator();

        /// <summary>
        /// Closed as soon as the first window is shown.
        /// </summary>
        public SplashScreen Splash { get; set; }

        internal IntPtr NativeOwner { get; private set; }

        public Window Owner
        {
            get
            {
                return _windows.LastOrDefault();
            }
        }

        public void PushNativeOwner(IntPtr owner)
        {
            NativeOwner = owner;
        }

        internal void CloseSplash()
        {
            Splash?.Close(TimeSpan.Zero);
            Splash = null;
        }

        internal void Track(Window window)
        {
            _windows.Add(window);
            window.Closed += (sender, e) => _windows.Remove(window);
        }
    }
}
