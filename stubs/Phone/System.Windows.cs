// Stand-in for Silverlight's System.Windows (dependency properties, FrameworkElement, Application,
// DataTemplate) on Windows Phone 8. It draws nothing: it keeps the element tree for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using PhoneStub;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum Visibility { Visible, Collapsed }

    public class RoutedEventArgs : EventArgs { }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public DependencyPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) : this(defaultValue, null) { }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            PropertyChangedCallback = propertyChangedCallback;
        }

        public object DefaultValue { get; private set; }
        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public class DependencyProperty
    {
        public string Name { get; private set; }
        internal PropertyMetadata Metadata { get; private set; }

        // Each call gives a property of its own, also for a name registered before.
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            // propertyType and ownerType are ignored, so SetValue here stores a value of any type,
            // where the platform throws for a value that does not fit the registered type.
            return new DependencyProperty { Name = name, Metadata = typeMetadata ?? new PropertyMetadata(null) };
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        private readonly Dictionary<string, Binding> twoWay = new Dictionary<string, Binding>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.Metadata.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            values[dp] = value;
            if (Equals(old, value))
                return;
            if (dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(old, value));
            Binding binding;
            if (twoWay.TryGetValue(dp.Name, out binding))
                binding.Write(value);
        }

        internal void SetTwoWayBinding(string property, Binding binding)
        {
            twoWay[property] = binding;
        }
    }

    public class FrameworkElement : DependencyObject
    {
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        public string Name { get; set; }
        public Visibility Visibility { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// DataContext is a plain property here and is not inherited from the parent, whereas on
        /// the phone an element with no DataContext of its own takes its parent's.
        /// </summary>
        public object DataContext { get; set; }
        public FrameworkElement Parent { get; internal set; }

        public event RoutedEventHandler Loaded;
        public event EventHandler<System.Windows.Input.GestureEventArgs> Tap;
        public event EventHandler<System.Windows.Input.ManipulationDeltaEventArgs> ManipulationDelta;

        public object FindName(string name)
        {
            object found;
            for (FrameworkElement scope = this; scope != null; scope = scope.Parent)
                if (scope.NameScope.TryGetValue(name, out found))
                    return found;
            return null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, new RoutedEventArgs());
        }

        internal void RaiseTap()
        {
            if (Tap != null) Tap(this, new System.Windows.Input.GestureEventArgs());
        }

        internal void RaiseManipulationDelta()
        {
            if (ManipulationDelta != null) ManipulationDelta(this, new System.Windows.Input.ManipulationDeltaEventArgs());
        }

        // The elements the host shows inside this one, in order.
        internal virtual IEnumerable<object> ScreenChildren()
        {
            return new object[0];
        }

        // The text the host prints for this element, or null.
        internal virtual string ScreenText()
        {
            return null;
        }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class SilverlightHost
    {
        private readonly Settings settings = new Settings();

        public Settings Settings
        {
            get { return settings; }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        private readonly SilverlightHost host = new SilverlightHost();
        private readonly List<object> lifetimeObjects = new List<object>();

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        public SilverlightHost Host
        {
            get { return host; }
        }

        public IList ApplicationLifetimeObjects
        {
            get { return lifetimeObjects; }
        }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Gives an exception out of a handler to the app; true when the app marked it handled.
        internal bool RaiseUnhandledException(Exception ex)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            if (UnhandledException != null) UnhandledException(this, args);
            return args.Handled;
        }

        // Loads "/Assembly;component/path.xaml", embedded in the component's assembly, into it.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            XamlLoader.Load(component, XamlLoader.Read(component.GetType().Assembly, path));
        }
    }

    public class DataTemplate
    {
        internal XElement Element;
        internal object Root;

        // One element tree for one item, its DataContext the item and its bindings read from it.
        internal FrameworkElement LoadContent(object item)
        {
            // The platform's LoadContent takes no item; here the item is passed in, set as the
            // DataContext of the new tree's root and used to resolve the bindings at once.
            return (FrameworkElement)XamlLoader.Create(Element, Root, item);
        }
    }
}
