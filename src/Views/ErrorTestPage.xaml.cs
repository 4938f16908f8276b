/*
 * Shows the questions held in the static App.ErrorTests list in a pivot. The title gives how many
 * questions were answered wrongly and the TextID of the current question.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using 驾照一考通.Models;
using 驾照一考通.Services;


namespace 驾照一考通.Views
{
    public partial class ErrorTestPage : PhoneApplicationPage
    {
        public ErrorTestPage()
        {
            InitializeComponent();
        }

        private void PivotTest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string id = ((TestInfo)PivotTest.SelectedItem).TextID;
            PivotTest.Title = "错误题目"  + "\t\t本次答错：" + App.ErrorTests.Count + "题号：" + id; 
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            //通过静态变量展示错误题目
            PivotTest.ItemsSource = App.ErrorTests;
            // Indexes the first entry, so the list must hold at least one question before this
            // page loads.
            PivotTest.Title = "错误题目" + "\t\t本次答错：" + App.ErrorTests.Count + "题号：" + App.ErrorTests[0].TextID;
        }
    }
}
