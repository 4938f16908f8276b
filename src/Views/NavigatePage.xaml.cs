/*
 * Chapter menu. Each of seven list items shows a loading overlay and navigates to SubsequencePage,
 * passing its chapter number 1 to 7 in the no query parameter. The overlay stays up while
 * navigating and is hidden again whenever this page's Loaded event fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;


namespace 驾照一考通.Views
{
    public partial class NavigatePage : PhoneApplicationPage
    {
        public NavigatePage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every load, so coming back here does not leave the overlay from the
            // last tap on screen.
            this.canvesLoading.Visibility = Visibility.Collapsed;
        }

      

        private void ListBoxItemFist_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The overlay is shown before navigating so that it covers the wait while
            // SubsequencePage loads its chapter.
            this.canvesLoading.Visibility = Visibility.Visible;
            // SubsequencePage reads the no value and passes it to GetZHTestData. The handlers for
            // items two to seven differ only in this number.
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=1", UriKind.Relative));
        }

        private void ListBoxItemSecond_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=2", UriKind.Relative));
        }

        private void ListBoxItemThird_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=3", UriKind.Relative));
        }

        private void ListBoxItemFourth_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=4", UriKind.Relative));
        }

        private void ListBoxItemFive_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=5", UriKind.Relative));
        }

        private void ListBoxItemSix_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=6", UriKind.Relative));
        }

        private void ListBoxItemSeven_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/SubsequencePage.xaml?no=7", UriKind.Relative));
        }

      
    }
}
