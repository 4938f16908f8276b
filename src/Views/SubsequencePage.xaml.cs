/*
 * Sequential chapter practice. Reads the chapter number from the no query parameter, loads that
 * chapter's questions into the pivot via GetZHTestData, and keeps the title showing the chapter
 * total and the current item's ZHNO.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using 驾照一考通.Services;
using 驾照一考通.Models;


namespace 驾照一考通.Views
{
    public partial class SubsequencePage : PhoneApplicationPage
    {
        private string Total = "";
        private string ID = "";
        public SubsequencePage()
        {
            InitializeComponent();

             
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The indexer throws when no is absent, so this page must be reached with a query such
            // as ?no=3.
            string key = NavigationContext.QueryString["no"];
            LoadData loadData = new LoadData();
            List<TestInfo> list = loadData.GetZHTestData(key);
            Total = list.Count.ToString();
            PivotTest.ItemsSource = list;
            // Expects the chapter to return at least one question. Total is kept as a string so
            // the selection handler can reuse it in the title.
            ID = list[0].ZHNO;
            PivotTest.Title = "顺序练习" +  "\t\t\t本章共计:" + Total+ "题" + "\t\t当前题号："+ID; 

                
        }

        private void PivotTest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ID = ((TestInfo)PivotTest.SelectedItem).ZHNO;
            PivotTest.Title = "顺序练习" +  "\t\t\t本章共计:" + Total + "题" + "\t\t当前题号：" + ID; 
        }

        private void cavesBack_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
