// Stand-in for the phone that runs the app: it makes the app's Application class, opens the
// manifest's page, touches named elements, swipes pivots, presses Back, moves the clock and prints
// the screen as text. Tests drive the app through these same calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PhoneStub;

namespace PhoneHost
{
    public class Host
    {
        private readonly TextWriter output;
        private bool ended;

        public Host(TextWriter output)
        {
            this.output = output;
        }

        public Application App { get; private set; }

        public bool Closed
        {
            get { return PhoneRuntime.Closed; }
        }

        public PhoneApplicationPage Page
        {
            get { return PhoneRuntime.Frame == null ? null : (PhoneApplicationPage)PhoneRuntime.Frame.Content; }
        }

        // The app's install folder is the working folder, as on the phone.
        public void Start()
        {
            PhoneRuntime.Reset();
            PhoneRuntime.Out = output;
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            string phone = typeof(Application).Assembly.GetName().Name;
            Assembly assembly = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .Select(path => Assembly.Load(AssemblyName.GetAssemblyName(path)))
                .First(a => a.GetReferencedAssemblies().Any(r => r.Name == phone)
                    && a.GetTypes().Any(t => t.IsSubclassOf(typeof(Application))));
            Type appType = assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Application)));
            Guard(() =>
            {
                App = (Application)XamlLoader.New(appType);
                PhoneApplicationService.Current.RaiseLaunching();
                XDocument manifest;
                using (Stream stream = assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"))
                    manifest = XDocument.Load(stream);
                string page = (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
                PhoneRuntime.Frame.Navigate(new Uri("/" + page, UriKind.Relative));
            });
            Show();
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string argument = words.Length > 1 ? words[1].Trim() : "";
            int seconds;
            if (command == "tap") Tap(argument);
            else if (command == "swipe") Swipe(argument == "back");
            else if (command == "back") Back();
            else if (command == "wait" && int.TryParse(argument, out seconds)) Wait(seconds);
            else output.WriteLine("commands: tap NAME, swipe, swipe back, back, wait SECONDS");
            Show();
        }

        // Touches the named element on screen: Tap, then a radio button is checked and a button
        // or menu item clicked.
        public void Tap(string name)
        {
            object target = OnScreen(name);
            if (target == null)
            {
                output.WriteLine("no " + name + " on screen");
                return;
            }
            Guard(() =>
            {
                ApplicationBarMenuItem item = target as ApplicationBarMenuItem;
                if (item != null)
                {
                    item.RaiseClick();
                    return;
                }
                ((FrameworkElement)target).RaiseTap();
                if (target is RadioButton)
                    ((RadioButton)target).IsChecked = true;
                if (target is ButtonBase)
                    ((ButtonBase)target).RaiseClick();
            });
        }

        // A swipe raises ManipulationDelta on the pivot, then moves its selection round.
        public void Swipe(bool back)
        {
            // A swipe here raises a single ManipulationDelta with no ManipulationStarted or
            // ManipulationCompleted, whereas a finger swipe on the phone raises all three.
            Pivot pivot = Page == null ? null : Visible(Page).OfType<Pivot>().FirstOrDefault(p => p.Items.Count > 0);
            if (pivot == null)
            {
                output.WriteLine("nothing to swipe");
                return;
            }
            Guard(() =>
            {
                pivot.RaiseManipulationDelta();
                int count = pivot.Items.Count;
                pivot.SelectedIndex = (pivot.SelectedIndex + (back ? count - 1 : 1)) % count;
            });
        }

        // The page sees the key first; unless it cancelled or navigated, go back or end the app.
        public void Back()
        {
            Guard(() =>
            {
                PhoneApplicationFrame frame = PhoneRuntime.Frame;
                CancelEventArgs e = new CancelEventArgs();
                int arrivals = frame.Arrivals;
                Page.RaiseBackKeyPress(e);
                if (Closed || e.Cancel || frame.Arrivals != arrivals)
                    return;
                if (frame.CanGoBack) frame.GoBack();
                else PhoneRuntime.Closed = true;
            });
        }

        public void Wait(int seconds)
        {
            // The clock moves forward at once through PhoneRuntime, with no real delay, whereas on
            // the phone the seconds pass in real time.
            Guard(() => PhoneRuntime.Advance(TimeSpan.FromSeconds(seconds)));
        }

        // The page's class name, then a line for each visible element with a name or a text.
        public string Screen()
        {
            List<string> lines = new List<string> { Page.GetType().Name };
            foreach (FrameworkElement element in Visible(Page).Skip(1))
            {
                string text = element.ScreenText();
                if (text != null) text = text.Replace('\n', ' ').Trim();
                if (string.IsNullOrEmpty(element.Name) && string.IsNullOrEmpty(text))
                    continue;
                lines.Add(string.IsNullOrEmpty(element.Name) ? text
                    : string.IsNullOrEmpty(text) ? element.Name : element.Name + ": " + text);
            }
            foreach (KeyValuePair<string, ApplicationBarMenuItem> item in MenuItems())
                lines.Add(item.Key + ": " + item.Value.Text);
            return string.Join(Environment.NewLine, lines);
        }

        // Prints the screen, or "app closed" once the app has ended.
        private void Show()
        {
            if (!Closed)
            {
                output.WriteLine(Screen());
                output.WriteLine();
                return;
            }
            if (!ended)
                output.WriteLine("app closed");
            End();
        }

        public void End()
        {
            if (ended)
                return;
            ended = true;
            PhoneRuntime.Closed = true;
            Guard(() => PhoneApplicationService.Current.RaiseClosing(), true);
        }

        /// <summary>
        /// The name is matched among elements that are Visible along with all their ancestors, then
        /// among menu items. An element covered by another or scrolled out of view still counts,
        /// unlike on the phone, where only what a finger can reach can be touched.
        /// </summary>
        private object OnScreen(string name)
        {
            if (Page == null)
                return null;
            object found = Visible(Page).FirstOrDefault(e => e.Name == name);
            return found ?? MenuItems().Where(i => i.Key == name).Select(i => i.Value).FirstOrDefault();
        }

        private IEnumerable<KeyValuePair<string, ApplicationBarMenuItem>> MenuItems()
        {
            if (Page.ApplicationBar == null)
                yield break;
            foreach (ApplicationBarMenuItem item in Page.ApplicationBar.MenuItems)
                yield return new KeyValuePair<string, ApplicationBarMenuItem>(
                    Page.NameScope.Where(n => n.Value == item).Select(n => n.Key).FirstOrDefault(), item);
        }

        private static IEnumerable<FrameworkElement> Visible(FrameworkElement element)
        {
            if (element.Visibility != Visibility.Visible)
                yield break;
            yield return element;
            foreach (FrameworkElement child in element.ScreenChildren().OfType<FrameworkElement>())
                foreach (FrameworkElement shown in Visible(child))
                    yield return shown;
        }

        // An exception out of the app goes to Application.UnhandledException; unhandled, it ends
        // the app.
        private void Guard(Action action, bool evenClosed = false)
        {
            if (Closed && !evenClosed)
                return;
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (App != null && App.RaiseUnhandledException(e))
                    return;
                output.WriteLine("unhandled exception: " + e.GetType().Name + ": " + e.Message);
                PhoneRuntime.Closed = true;
            }
        }
    }
}
