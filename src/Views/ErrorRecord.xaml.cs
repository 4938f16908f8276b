/*
 * Page that lists the stored wrong answers from App.RecordError in a pivot, one item per question,
 * and puts the total count and the shown question's ID in the title. Its clear menu item deletes
 * the stored records through LoadData and reports the result in an overlay. The hardware back key
 * first closes that overlay and otherwise goes to the main page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using 驾照一考通.Services;

namespace 驾照一考通.Views
{
    public partial class ErrorRecord : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        public ErrorRecord()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            PivotTest.ItemsSource = App.RecordError;
            // With an empty list, the ID part of the title is left blank instead of reading item
            // 0.
            PivotTest.Title = "错误记录\t\t共记错题：" + App.RecordError.Count +
                "\t\t题库题号：" +
                (App.RecordError.Count > 0 ? App.RecordError[0].ID : "");


        }

        private void PivotTest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strTestID = ((驾照一考通.Models.TestInfo)PivotTest.SelectedItem).ID;
            PivotTest.Title = "错误记录\t\t共记错题：" + App.RecordError.Count +
               "\t\t题库题号：" +
               strTestID;
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {

            // Back first dismisses the message overlay and stays on the page. Only when the
            // overlay is hidden does back leave, and then by a new navigation to MainPage rather
            // than through the history.
            if (canvesExit.Visibility == Visibility.Visible)
            {
                canvesExit.Visibility = Visibility.Collapsed;
                e.Cancel = true;//取消
            }
            else
            {
                e.Cancel = true;
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
            base.OnBackKeyPress(e);
        }

        private void ClearItem_Click(object sender, EventArgs e)
        {
            LoadData load = new LoadData();
            int flag = load.DeleteError();
            // A flag of 1 shows the cleared message; any other value shows the already-cleared
            // message, and the overlay appears either way.
            if (flag == 1)
            {
                txtblockMessage.Text = "错题记录已清空^_^";
                canvesExit.Visibility = Visibility.Visible;
            }
            else
            {
                txtblockMessage.Text = "您已清空错题记录^_^";
                canvesExit.Visibility = Visibility.Visible;
            }
        }

        private void BackItem_Click(object sender, EventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void txtBlockExitOk_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.canvesExit.Visibility = Visibility.Collapsed;
        }

    }
}
