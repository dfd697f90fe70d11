// Stand-in for Silverlight for Windows Phone 8's System.Windows.Controls: only what DradaRia calls or its XAML sets.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void Tap()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement
    {
        /// <summary>
        /// A Uri here, unlike Silverlight's Image.Source, which takes an ImageSource.
        /// </summary>
        public Uri Source { get; set; }
    }

    public class ItemsControl : FrameworkElement
    {
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        public DataTemplate ItemTemplate { get; set; }
    }

    public class ListBox : ItemsControl
    {
        public ListBox()
        {
            Items.CollectionChanged += ItemsChanged;
        }

        /// <summary>
        /// Setting SelectedIndex raises no SelectionChanged here, unlike Silverlight's ListBox.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;
        /// <summary>
        /// SelectedItem is read-only here, unlike Silverlight, where it can be set.
        /// </summary>
        public object SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];

        // The phone's screen shows every item: there is nothing to scroll.
        public void ScrollIntoView(object item)
        {
        }

        // As in Silverlight, removing the selected item clears the selection.
        void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Remove || e.OldStartingIndex > SelectedIndex)
                return;
            SelectedIndex = e.OldStartingIndex == SelectedIndex ? -1 : SelectedIndex - 1;
        }
    }
}
