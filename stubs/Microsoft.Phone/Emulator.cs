// Stand-in for a Windows Phone 8 device: starts the app, takes the phone's commands, shows the page as text.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
    public class Emulator
    {
        const string Commands = "commands: type NAME TEXT, tap NAME, select NAME INDEX, appbar INDEX, wait SECONDS, back, start";
        readonly Func<Application> createApp;

        public Emulator(Func<Application> createApp)
        {
            this.createApp = createApp;
        }

        static PhoneApplicationPage Page => Application.Current.RootVisual is ContentControl frame ? frame.Content as PhoneApplicationPage : null;

        // Creates the app, raises Launching and opens the manifest's first page.
        public string Start()
        {
            DispatcherTimer.StopAll();
            return Run(() =>
            {
                createApp();
                // Only Launching is raised here, as each start is a fresh launch, unlike a real
                // phone, which raises Activated when it resumes a suspended app.
                PhoneApplicationService.Current?.Launch();
                var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
                var task = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask");
                PhoneApplicationFrame.Current.Navigate(new Uri("/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
            });
        }

        public string Run(string command)
        {
            var words = command.Trim().Split(' ', 3);
            if (Application.Current.Closed)
                return words[0] == "start" ? Start() : "the app is closed: start opens it again";
            var target = words.Length > 1 ? Page?.FindName(words[1]) : null;
            var number = words[^1];
            switch (words[0], target)
            {
                case ("type", TextBox box):
                    return Run(() => box.Text = words.Length > 2 ? words[2] : "");
                case ("tap", Button button):
                    return Run(button.Tap);
                case ("select", ListBox list) when int.TryParse(number, out var index) && index >= -1 && index < list.Items.Count:
                    return Run(() => list.SelectedIndex = index);
                case ("appbar", _) when int.TryParse(number, out var index) && index >= 0 && index < Page?.ApplicationBar?.Buttons.Count:
                    return Run(((ApplicationBarIconButton)Page.ApplicationBar.Buttons[index]).Tap);
                case ("wait", _) when double.TryParse(number, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0:
                    return Run(() => DispatcherTimer.Wait(TimeSpan.FromSeconds(seconds)));
                case ("back", _):
                    return Run(Back);
                case ("type" or "tap" or "select", null) when words.Length > 1:
                    return "the page holds nothing named " + words[1];
                default:
                    return Commands;
            }
        }

        // What the app's code throws goes to Application.UnhandledException, and closes the app unless handled.
        static string Run(Action action)
        {
            var closed = "the app is closed";
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException { InnerException: { } inner })
                    e = inner;
                Application.Current.Closed |= !Application.Current.RaiseUnhandledException();
                closed = "the app closed on " + e.GetType().Name + ": " + e.Message;
            }
            if (!Application.Current.Closed)
                return Screen();
            DispatcherTimer.StopAll();
            return closed;
        }

        // Unless the page cancels Back, there is no page to go back to and the app closes.
        static void Back()
        {
            var e = new CancelEventArgs();
            Page?.PressBack(e);
            if (e.Cancel)
                return;
            PhoneApplicationService.Current?.Close();
            Application.Current.Closed = true;
        }

        static string Screen()
        {
            var lines = Lines(Application.Current.RootVisual).ToList();
            if (Page?.ApplicationBar != null)
                lines.AddRange(Page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Select(b => "[" + b.Text + " " + b.IconUri + Missing(b.IconUri) + "]"));
            return string.Join(Environment.NewLine, lines);
        }

        static IEnumerable<string> Lines(object element)
        {
            return element switch
            {
                TextBlock block => [block.Text],
                TextBox box => ["[" + box.Text + "]"],
                Button button => ["(" + button.Content + ")"],
                Image image => ["<" + image.Source + ">" + Missing(image.Source)],
                ListBox list => list.Items.Select((item, i) => (i == list.SelectedIndex ? "> " : "  ") + string.Join(" ", Lines(list.ItemTemplate.LoadContent(item)))),
                StackPanel { Orientation: Orientation.Horizontal } panel => [string.Join(" ", panel.Children.SelectMany(Lines))],
                Panel panel => panel.Children.SelectMany(Lines),
                ContentControl control => Lines(control.Content),
                _ => []
            };
        }

        static string Missing(Uri image)
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, image?.OriginalString.TrimStart('/') ?? "")) ? "" : " (missing)";
        }
    }
}
