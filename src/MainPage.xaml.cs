/*
 * Drives the start screen. Each tile tap shows the loading overlay and navigates to a practice,
 * exam, help or error-record page. canvesLoading covers the page during navigation and is hidden
 * again by Loaded when the page comes back. canvesExit doubles as a prompt: its OK label decides
 * what a tap on it does, and the back key closes it before it would quit the app.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using 驾照一考通.Services;

namespace 驾照一考通
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }

      

        /// <summary>
        /// Runs on each return to this page, hiding the overlay that the tap handlers left visible
        /// before navigating away.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            canvesLoading.Visibility = Visibility.Collapsed;
        }
		
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // With no prompt open, back ends the app by calling Exit on a new XNA Game object.
            // With a prompt open, back only closes it and the navigation is cancelled.
            if (canvesExit.Visibility == Visibility.Collapsed)
            {
                Game game = new Game();
                game.Exit();

            }
            else
            {
                canvesExit.Visibility = Visibility.Collapsed;
                e.Cancel = true;
            }
           
            base.OnBackKeyPress(e);
        }
        /// <summary>
        /// 顺序练习
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTShunxu_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/NavigatePage.xaml", UriKind.Relative));

        }

        /// <summary>
        /// 随机练习
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTSuiji_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/RandomPage.xaml", UriKind.Relative));

        }

        /// <summary>
        /// 版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTAbout_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            canvesLoading.Visibility = Visibility.Visible;
            // HelpPage is opened with id=about here and with id=help from HTHelp_Tap; the two
            // handlers differ only in that value.
            NavigationService.Navigate(new Uri("/Views/HelpPage.xaml?id=about", UriKind.Relative));



           
        }

        /// <summary>
        /// 学车技巧
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTHelp_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            canvesLoading.Visibility = Visibility.Visible;

            NavigationService.Navigate(new Uri("/Views/HelpPage.xaml?id=help", UriKind.Relative));


        }

        /// <summary>
        /// 错题记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTError_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            LoadData ld = new LoadData();
            // The list is read fresh from storage on every tap and left in App.RecordError.
            App.RecordError = ld.LoadErrorTests();
            // An empty list means there is no Error.json yet or the stored list is empty. The
            // prompt is shown instead of the error page, with its OK button labelled 考试 so
            // txtBlockExitOk_Tap knows to start an exam.
            if (App.RecordError.Count == 0)
            {
                txtBlockMessage.Text = "还没有记录错误哦，先模拟考试一下吧^_^";
                txtBlockExitOk.Text = "考试";
                //弹出提示
                canvesExit.Visibility = Visibility.Visible;
                return;
            }

            canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/ErrorRecord.xaml", UriKind.Relative));

        }

        /// <summary>
        /// 模拟考试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HTTest_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            canvesLoading.Visibility = Visibility.Visible;
            NavigationService.Navigate(new Uri("/Views/TestPage.xaml", UriKind.Relative));

        }

        private void txtBlockExitOk_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The label set by HTError_Tap is the only case handled; with any other label the tap
            // does nothing and the prompt stays open.
            if (txtBlockExitOk.Text == "考试") //错误记录界面跳转到模拟考试界面
            {
                canvesExit.Visibility = Visibility.Collapsed;
                this.canvesLoading.Visibility = Visibility.Visible;
                NavigationService.Navigate(new Uri("/Views/TestPage.xaml", UriKind.Relative));
            }
        }

        private void txtBlockExitCancle_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Cancel only hides the prompt; App.RecordError keeps the list loaded by HTError_Tap.
            canvesExit.Visibility = Visibility.Collapsed;
        }




    }
}
