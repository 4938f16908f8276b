// Stand-in for Silverlight's System.Windows.Controls on Windows Phone 8: the controls the app's views
// use, keeping their state (text, checks, children) without drawing them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs { }

    // Children added here get this panel as their parent.
    public class UIElementCollection : Collection<FrameworkElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, FrameworkElement item)
        {
            // Here the element's Parent is overwritten without a check and its old parent still
            // holds it, whereas Silverlight throws when an element that already has a parent is
            // added.
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        internal override IEnumerable<object> ScreenChildren()
        {
            return Children;
        }
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class Canvas : Panel { }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                FrameworkElement child = value as FrameworkElement;
                if (child != null) child.Parent = this;
            }
        }

        internal override IEnumerable<object> ScreenChildren()
        {
            return Content is FrameworkElement ? new[] { Content } : new object[0];
        }

        internal override string ScreenText()
        {
            return Content is FrameworkElement || Content == null ? null : Content.ToString();
        }
    }

    public class UserControl : ContentControl { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        internal override string ScreenText()
        {
            return Text;
        }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase { }

    public class HyperlinkButton : ButtonBase { }

    public class RadioButton : ButtonBase
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        // Checking one unchecks the other radio buttons of the same parent, then raises Checked.
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                bool wasChecked = isChecked == true;
                isChecked = value;
                if (value != true || wasChecked)
                    return;
                // Only other radio buttons in the same Panel are unchecked, because this stub has
                // no GroupName, which on the phone can group radio buttons across parents.
                Panel panel = Parent as Panel;
                if (panel != null)
                    foreach (FrameworkElement sibling in panel.Children)
                        if (sibling != this && sibling is RadioButton)
                            ((RadioButton)sibling).IsChecked = false;
                if (Checked != null) Checked(this, new RoutedEventArgs());
            }
        }

        internal override string ScreenText()
        {
            string text = base.ScreenText();
            return (isChecked == true ? "(x)" : "( )") + (text == null ? "" : " " + text);
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        internal override string ScreenText()
        {
            return Width + "x" + Height;
        }
    }
}
