// Stand-in for Silverlight's XAML reader behind Application.LoadComponent and DataTemplate.
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Events are joined to the root's methods and x:Name registered there; {Binding X} reads property X of the item
        // that a template shows.
        internal static object Build(XElement xaml, object root, object item, object target = null)
        {
            var type = target?.GetType() ?? TypeOf(xaml.Name);
            if (type == typeof(DataTemplate))
                return new DataTemplate { Template = xaml.Elements().First() };
            var element = target ?? Activator.CreateInstance(type);
            foreach (var attribute in xaml.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                var name = attribute.Name.LocalName;
                // x:Name goes only into the root's names, and with no root, as when a template is
                // loaded, it is dropped, unlike Silverlight, which gives templates their own
                // namescope.
                if (attribute.Name == X + "Name")
                    (root as FrameworkElement)?.Names.Add(attribute.Value, element);
                else if (type.GetEvent(name) is { } e)
                    e.AddEventHandler(element, Delegate.CreateDelegate(e.EventHandlerType, root, attribute.Value));
                else
                    type.GetProperty(name).SetValue(element, ConvertTo(type.GetProperty(name).PropertyType, Bind(attribute.Value, item)));
            }
            foreach (var child in xaml.Elements())
            {
                var parts = child.Name.LocalName.Split('.');
                if (parts.Length == 1)
                {
                    AddContent(element, Build(child, root, item));
                    continue;
                }
                var property = type.GetProperty(parts[1]);
                foreach (var value in child.Elements().Select(c => Build(c, root, item)))
                {
                    if (property.GetValue(element) is IList list)
                        list.Add(value);
                    else
                        property.SetValue(element, value);
                }
            }
            return element;
        }

        static void AddContent(object element, object content)
        {
            switch (element)
            {
                case Panel panel:
                    panel.Children.Add((FrameworkElement)content);
                    break;
                case ItemsControl items:
                    items.Items.Add(content);
                    break;
                case ContentControl control:
                    control.Content = content;
                    break;
                case ApplicationBar bar:
                    bar.Buttons.Add(content);
                    break;
            }
        }

        // The default xmlns names System.Windows.Controls or System.Windows; clr-namespace:NS;assembly=A names NS in A.
        static Type TypeOf(XName name)
        {
            if (name.NamespaceName.StartsWith("clr-namespace:"))
            {
                var parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(";assembly=");
                return Type.GetType(parts[0] + "." + name.LocalName + ", " + parts[1], true);
            }
            var assembly = typeof(Xaml).Assembly;
            return assembly.GetType("System.Windows.Controls." + name.LocalName) ?? assembly.GetType("System.Windows." + name.LocalName, true);
        }

        static string Bind(string value, object item)
        {
            if (!value.StartsWith("{Binding "))
                return value;
            // The value is read once when the element is built; a Silverlight binding reads
            // DataContext and follows changes that the item reports.
            return item.GetType().GetProperty(value[9..^1].Trim()).GetValue(item)?.ToString();
        }

        static object ConvertTo(Type type, string value)
        {
            if (value == null || type == typeof(object))
                return value;
            return type == typeof(Thickness) ? Thickness.Parse(value) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }
    }
}
