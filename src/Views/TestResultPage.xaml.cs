/*
 * Result page for a finished test: it scores the test from App.ErrorTests and lets the user view
 * the wrong answers or save them for the error record page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using 驾照一考通.Services;

namespace 驾照一考通.Views
{
    public partial class TestResultPage : PhoneApplicationPage
    {
        // Constructor
        public TestResultPage()
        {
            InitializeComponent();
        }
        

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The score is 100 minus the number of wrong answers, so 7 errors give 93. With no
            // errors, the save and view panels are hidden.
            int rightAnswerSum = 100 - App.ErrorTests.Count;
            if (rightAnswerSum == 100)
            {
                canveSaveError.Visibility = Visibility.Collapsed;
                canveShowErro.Visibility = Visibility.Collapsed;
                textBlockShowMess.Text = "恭喜您，全部答对！";
                textBlockResult.Text = "100";
                textErroResult.Text = "0";
            }
            else
            {
                canveSaveError.Visibility = Visibility.Visible;
                canveShowErro.Visibility = Visibility.Visible;
                textBlockResult.Text = rightAnswerSum.ToString();
                textErroResult.Text = App.ErrorTests.Count.ToString();
            }
        }

        private void btnShowError_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Views/ErrorTestPage.xaml", UriKind.Relative));
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // Back is cancelled and replaced by navigation to MainPage, so it never returns to the
            // finished test.
            e.Cancel = true;
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            base.OnBackKeyPress(e);
        }

        private void btnSaveError_Click(object sender, RoutedEventArgs e)
        {
            LoadData load = new LoadData();
            // DeleteError runs before SaveErrorTests; it is the same call the error record page
            // uses to clear. The save panel then hides.
            load.DeleteError();
            load.SaveErrorTests(App.ErrorTests);
            textBlockShowMess.Text = "保存成功！";
            canveSaveError.Visibility = Visibility.Collapsed;
        }
    }
}
