// Stand-in for Microsoft.Phone.Controls on Windows Phone 8: pages, the frame that navigates between
// them (query strings, back stack, Loaded on every arrival) and the Pivot.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using PhoneStub;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        public IApplicationBar ApplicationBar { get; set; }

        protected virtual void OnBackKeyPress(CancelEventArgs e) { }

        internal void RaiseBackKeyPress(CancelEventArgs e)
        {
            OnBackKeyPress(e);
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        private readonly NavigationService service;

        // Counts arrivals, so the host can tell whether a Back-key handler navigated.
        internal int Arrivals;

        public PhoneApplicationFrame()
        {
            service = new NavigationService(this);
            if (PhoneRuntime.Frame == null) PhoneRuntime.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        // Makes the page whose view is at the Uri's path (its x:Class) and shows it.
        public bool Navigate(Uri source)
        {
            // On the phone Navigate returns at once and the page arrives later, but here the page
            // is made, shown and sent Loaded before Navigate returns.
            string[] parts = source.OriginalString.Split(new[] { '?' }, 2);
            Assembly assembly = Application.Current.GetType().Assembly;
            string path = parts[0].TrimStart('/');
            if (assembly.GetManifestResourceInfo(path) == null)
            {
                if (NavigationFailed != null) NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            string className = (string)XamlLoader.Read(assembly, path).Root.Attribute(XamlLoader.X + "Class");
            PhoneApplicationPage page = (PhoneApplicationPage)XamlLoader.New(assembly.GetType(className));
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (parts.Length > 1)
                foreach (string pair in parts[1].Split('&'))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                }
            page.NavigationContext = new NavigationContext(query);
            page.NavigationService = service;
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            Arrive(page);
            return true;
        }

        public void GoBack()
        {
            PhoneApplicationPage page = backStack.Pop();
            Arrive(page);
        }

        private void Arrive(PhoneApplicationPage page)
        {
            Content = page;
            Arrivals++;
            // NavigationEventArgs is empty here and the page gets no OnNavigatedTo call, whereas
            // on the phone the args carry the Uri, the content and the navigation mode.
            if (Navigated != null) Navigated(this, new NavigationEventArgs());
            page.RaiseLoaded();
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }

        internal override string ScreenText()
        {
            return Header == null ? null : Header.ToString();
        }
    }

    public class Pivot : FrameworkElement
    {
        private readonly List<FrameworkElement> containers = new List<FrameworkElement>();
        private IEnumerable itemsSource;
        private int selectedIndex = -1;
        private bool filling;

        public Pivot()
        {
            Items = new ObservableCollection<object>();
            ((ObservableCollection<object>)Items).CollectionChanged += delegate
            {
                if (selectedIndex == -1 && Items.Count > 0 && !filling) SelectedIndex = 0;
            };
        }

        public object Title { get; set; }
        public IList<object> Items { get; private set; }
        public DataTemplate ItemTemplate { get; set; }

        public event SelectionChangedEventHandler SelectionChanged;

        // Each item gets one instance of the template, its DataContext the item.
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                selectedIndex = -1;
                containers.Clear();
                filling = true;
                Items.Clear();
                foreach (object item in value ?? new object[0])
                {
                    // ItemTemplate must be set before ItemsSource here, because a null template
                    // throws and a template set later is never applied, unlike the phone's Pivot.
                    FrameworkElement container = ItemTemplate.LoadContent(item);
                    container.Parent = this;
                    containers.Add(container);
                    Items.Add(item);
                }
                filling = false;
                if (Items.Count > 0) SelectedIndex = 0;
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                // The event args are empty here, with no AddedItems or RemovedItems as on the
                // phone.
                if (SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; }
            set { SelectedIndex = Items.IndexOf(value); }
        }

        internal override IEnumerable<object> ScreenChildren()
        {
            if (SelectedItem == null)
                return new object[0];
            return new object[] { itemsSource == null ? SelectedItem : containers[selectedIndex] };
        }

        internal override string ScreenText()
        {
            return Title == null ? null : Title.ToString();
        }
    }
}
