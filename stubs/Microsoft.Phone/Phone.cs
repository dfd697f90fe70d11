// Stand-in for the Windows Phone 8 SDK's Microsoft.Phone.Controls and Microsoft.Phone.Shell: only what DradaRia
// calls or its XAML sets.
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation
    {
        Portrait
    }

    public enum PageOrientation
    {
        Portrait
    }

    public class PhoneApplicationFrame : ContentControl
    {
        internal static PhoneApplicationFrame Current;

        public PhoneApplicationFrame()
        {
            Current = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Creates the class that the page's x:Class names.
        internal void Navigate(Uri source)
        {
            // Navigate is internal and returns nothing here, and it rethrows after
            // NavigationFailed; the real frame's Navigate is public and returns a bool.
            try
            {
                var assembly = Application.Current.GetType().Assembly;
                var page = XDocument.Load(assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/'))).Root;
                Content = Activator.CreateInstance(assembly.GetType(page.Attribute(Xaml.X + "Class").Value, true));
            }
            catch
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                throw;
            }
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }

    public class PhoneApplicationPage : ContentControl
    {
        public SupportedPageOrientation SupportedOrientations { get; set; }
        public PageOrientation Orientation { get; set; }
        /// <summary>
        /// An ApplicationBar here; the real PhoneApplicationPage.ApplicationBar is typed
        /// IApplicationBar.
        /// </summary>
        public ApplicationBar ApplicationBar { get; set; }

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }

        internal void PressBack(CancelEventArgs e)
        {
            OnBackKeyPress(e);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
#pragma warning disable CS0067
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        internal void Launch()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void Close()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class ApplicationBar
    {
        public IList Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton
    {
        public Uri IconUri { get; set; }
        public string Text { get; set; }
        public event EventHandler Click;

        internal void Tap()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
