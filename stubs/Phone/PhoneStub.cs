// Stand-in plumbing with no counterpart on the phone: the host's clock and output, whether the app
// has ended, and the XAML reader that turns the views into element trees at run time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;

namespace PhoneStub
{
    public static class PhoneRuntime
    {
        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();

        public static TextWriter Out = Console.Out;
        public static bool Closed;
        public static TimeSpan Now;

        // The first frame made since the app started: the one the host navigates.
        public static Microsoft.Phone.Controls.PhoneApplicationFrame Frame;

        public static void Reset()
        {
            Timers.Clear();
            Closed = false;
            Now = TimeSpan.Zero;
            Frame = null;
        }

        // Moves the clock on, ticking each running timer as its time comes.
        public static void Advance(TimeSpan span)
        {
            TimeSpan end = Now + span;
            while (!Closed)
            {
                // Unlike a real DispatcherTimer, which ticks on wall-clock time, a due timer fires
                // only inside Advance, so one call can raise many ticks back to back, with Now set
                // to each tick's due time.
                DispatcherTimer next = Timers.Where(t => t.Due <= end).OrderBy(t => t.Due).FirstOrDefault();
                if (next == null)
                    break;
                Now = next.Due;
                next.RaiseTick();
            }
            Now = end;
        }
    }

    // A TwoWay binding: writes the control's new value back into the item's property.
    internal class Binding
    {
        public object Source;
        public PropertyInfo Property;

        public void Write(object value)
        {
            Property.SetValue(Source, value);
        }
    }

    internal static class XamlLoader
    {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly string[] DefaultNamespaces =
            { "System.Windows.Controls", "System.Windows", "System.Windows.Media.Imaging" };
        private static readonly Dictionary<string, XDocument> cache = new Dictionary<string, XDocument>();

        public static XDocument Read(Assembly assembly, string path)
        {
            string key = assembly.FullName + "/" + path;
            XDocument doc;
            if (!cache.TryGetValue(key, out doc))
                using (Stream stream = assembly.GetManifestResourceStream(path))
                    cache[key] = doc = XDocument.Load(stream);
            return doc;
        }

        public static void Load(object component, XDocument doc)
        {
            Apply(component, doc.Root, component, null);
        }

        // Makes the element's object, or null when no type stands for it.
        public static object Create(XElement element, object root, object item)
        {
            Type type = Resolve(element.Name);
            if (type == null)
                return null;
            object obj = New(type);
            if (item != null && obj is FrameworkElement)
                ((FrameworkElement)obj).DataContext = item;
            Apply(obj, element, root, item);
            return obj;
        }

        // Makes an object as the phone does: an exception out of its constructor is not wrapped.
        public static object New(Type type)
        {
            return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions,
                null, null, null);
        }

        private static Type Resolve(XName name)
        {
            string ns = name.NamespaceName;
            // The assembly= part of a clr-namespace is ignored, and only this stub's assembly and
            // the app's are searched, whereas XAML loads the type from the named assembly.
            IEnumerable<string> candidates = ns == Presentation
                ? DefaultNamespaces.Select(n => n + "." + name.LocalName)
                : ns.StartsWith("clr-namespace:")
                    ? new[] { ns.Substring(14).Split(';')[0] + "." + name.LocalName }
                    : new string[0];
            foreach (string full in candidates)
                foreach (Assembly assembly in new[] { typeof(XamlLoader).Assembly, Application.Current.GetType().Assembly })
                {
                    Type type = assembly.GetType(full);
                    if (type != null)
                        return type;
                }
            return null;
        }

        private static void Apply(object obj, XElement element, object root, object item)
        {
            Type type = obj.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class")
                    continue;
                string name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name" || name == "Name" && attribute.Name.Namespace == XNamespace.None)
                {
                    FrameworkElement scope = root as FrameworkElement;
                    if (scope != null) scope.NameScope[attribute.Value] = obj;
                    if (obj is FrameworkElement) ((FrameworkElement)obj).Name = attribute.Value;
                    continue;
                }
                // Attached properties such as Grid.Row are dropped here, while Silverlight's XAML
                // parser sets them.
                if (attribute.Name.Namespace != XNamespace.None || name.Contains("."))
                    continue;
                EventInfo evt = type.GetEvent(name);
                if (evt != null)
                {
                    MethodInfo handler = root.GetType().GetMethod(attribute.Value,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    evt.AddEventHandler(obj, Delegate.CreateDelegate(evt.EventHandlerType, root, handler));
                    continue;
                }
                PropertyInfo property = type.GetProperty(name);
                if (property == null || !property.CanWrite)
                    continue;
                string value = attribute.Value;
                // Markup extensions other than Binding, such as StaticResource, are ignored here,
                // so the property keeps its default.
                if (value.StartsWith("{Binding"))
                    Bind(obj, property, value, item);
                else if (!value.StartsWith("{"))
                    SetText(obj, property, value);
            }
            foreach (XElement child in element.Elements())
            {
                string local = child.Name.LocalName;
                if (local.Contains("."))
                {
                    PropertyInfo property = type.GetProperty(local.Substring(local.IndexOf('.') + 1));
                    if (property != null)
                        FillProperty(obj, property, child, root, item);
                    continue;
                }
                object created = Create(child, root, item);
                if (created != null)
                    AddContent(obj, created);
            }
        }

        // {Binding Path[, Mode=TwoWay]}: sets the property from the item; TwoWay writes back.
        private static void Bind(object obj, PropertyInfo property, string markup, object item)
        {
            // With no item the binding is dropped, and with an item the value is copied once,
            // whereas a Silverlight binding follows the inherited DataContext and updates on
            // change notifications.
            if (item == null)
                return;
            string path = null;
            bool twoWay = false;
            foreach (string part in markup.Trim('{', '}').Substring("Binding".Length).Split(','))
            {
                string[] kv = part.Split('=');
                if (kv.Length == 1 && kv[0].Trim().Length > 0) path = kv[0].Trim();
                else if (kv[0].Trim() == "Path") path = kv[1].Trim();
                else if (kv[0].Trim() == "Mode") twoWay = kv[1].Trim() == "TwoWay";
            }
            PropertyInfo source = item.GetType().GetProperty(path);
            property.SetValue(obj, source.GetValue(item));
            if (twoWay)
                ((DependencyObject)obj).SetTwoWayBinding(property.Name, new Binding { Source = item, Property = source });
        }

        private static void SetText(object obj, PropertyInfo property, string value)
        {
            Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            object converted;
            // Only these target types are converted, and for any other, such as int or Thickness,
            // the attribute is skipped, where XAML's type converters would set it.
            if (target == typeof(string) || target == typeof(object)) converted = value;
            else if (target.IsEnum) converted = Enum.Parse(target, value);
            else if (target == typeof(double)) converted = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            else if (target == typeof(bool)) converted = bool.Parse(value);
            else if (target.IsAssignableFrom(typeof(System.Windows.Media.Imaging.BitmapImage)))
                converted = new System.Windows.Media.Imaging.BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            else return;
            property.SetValue(obj, converted);
        }

        // A property element: a template, a list to fill or one value to set.
        private static void FillProperty(object obj, PropertyInfo property, XElement element, object root, object item)
        {
            if (property.PropertyType == typeof(DataTemplate))
            {
                property.SetValue(obj, new DataTemplate { Element = element.Elements().First().Elements().First(), Root = root });
                return;
            }
            System.Collections.IList list = property.GetValue(obj) as System.Collections.IList;
            foreach (XElement child in element.Elements())
            {
                object created = Create(child, root, item);
                if (created == null)
                    continue;
                if (list != null) list.Add(created);
                else if (property.CanWrite) property.SetValue(obj, created);
            }
        }

        private static void AddContent(object parent, object child)
        {
            if (parent is System.Windows.Controls.Panel)
                ((System.Windows.Controls.Panel)parent).Children.Add((FrameworkElement)child);
            else if (parent is Microsoft.Phone.Controls.Pivot)
                ((Microsoft.Phone.Controls.Pivot)parent).Items.Add(child);
            else if (parent is System.Windows.Controls.ContentControl)
                ((System.Windows.Controls.ContentControl)parent).Content = child;
        }
    }
}
