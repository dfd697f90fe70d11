// Stand-in for Silverlight for Windows Phone 8's System.Windows, System.Windows.Navigation and
// System.Windows.Threading: only what DradaRia calls or its XAML sets.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal bool Closed;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public FrameworkElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Xaml.Build(XDocument.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])).Root, component, null, component);
        }

        // Closes the app without Closing; the phone ends it once the app's code returns.
        public void Terminate()
        {
            Closed = true;
        }

        internal bool RaiseUnhandledException()
        {
            var e = new ApplicationUnhandledExceptionEventArgs();
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Only Handled here; Silverlight's args also carry the ExceptionObject.
        /// </summary>
        public bool Handled { get; set; }
    }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public double Width { get; set; }
        public double Height { get; set; }
        public Thickness Margin { get; set; }

        public object FindName(string name)
        {
            // Only names registered on this element are found, so asking a child gives null,
            // unlike Silverlight, which searches the whole namescope.
            return Names.GetValueOrDefault(name);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class DataTemplate
    {
        internal XElement Template;

        internal object LoadContent(object item)
        {
            // Takes the item here; Silverlight's LoadContent takes no argument, and the item
            // reaches bindings through DataContext.
            return Xaml.Build(Template, null, item);
        }
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        internal static Thickness Parse(string text)
        {
            // Only four comma-separated numbers parse here; Silverlight also accepts one or two.
            var n = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Thickness { Left = n[0], Top = n[1], Right = n[2], Bottom = n[3] };
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Threading
{
    // Runs on the phone's clock: time passes only in Wait, which raises each Tick that falls due, in order.
    public class DispatcherTimer
    {
        static readonly List<DispatcherTimer> Running = new List<DispatcherTimer>();
        static TimeSpan now;
        TimeSpan due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = now + Interval;
            if (!Running.Contains(this))
                Running.Add(this);
        }

        public void Stop()
        {
            Running.Remove(this);
        }

        internal static void Wait(TimeSpan time)
        {
            var end = now + time;
            for (DispatcherTimer next; (next = Running.Where(t => t.due <= end).MinBy(t => t.due)) != null;)
            {
                now = next.due;
                next.due += next.Interval;
                next.Tick?.Invoke(next, EventArgs.Empty);
            }
            now = end;
        }

        internal static void StopAll()
        {
            Running.Clear();
        }
    }
}
