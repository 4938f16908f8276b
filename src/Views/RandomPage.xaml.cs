/*
 * Builds a random practice set of up to 100 questions. It picks one of seven sets and, when fewer
 * than 100 questions match, tops up from set 8 or 9. Every kept question is renumbered in TextID
 * from 1, so the pivot title can show position and total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using 驾照一考通.Models;
using 驾照一考通.Services;


namespace 驾照一考通.Views
{
    public partial class RandomPage : PhoneApplicationPage
    {
        List<TestInfo> list = new List<TestInfo>();
        public RandomPage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData loadData = new LoadData();
            Random objRandom = new Random();
            // Next's upper bound is exclusive, so key ranges from 1 to 7. Only items whose
            // RandomID equals the key are kept.
            int key = objRandom.Next(1, 8);
            int No = 1;
            IEnumerable<TestInfo> testInfo7 = loadData.GetTestData(key.ToString());
            foreach (TestInfo ti in testInfo7)
            {
                if (ti.RandomID == key.ToString())
                {
                    ti.TextID = No.ToString();
                    list.Add(ti);
                    No++;
                }
            }
            if (list.Count < 100)
            {
                // Example: 72 matching questions leave temp = 28, which are requested from set 8
                // or 9 (Next(8, 10)); numbering then continues at 73.
                int temp = 100 - list.Count;
                key = objRandom.Next(8, 10);
                List<TestInfo> testInfo89 = loadData.GetTestData(key.ToString(), temp);
                No = list.Count + 1;
                foreach (TestInfo ti in testInfo89)
                {
                    if (ti.RandomID == key.ToString())
                    {
                        ti.TextID = No.ToString();
                        list.Add(ti);
                        No++;
                    }
                }

            }

            PivotTest.ItemsSource = list;
            PivotTest.Title = "随机练习" + "\t\t" + 1 + "/" + list.Count;
        }

        private void PivotTest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // TextID holds the running number assigned on load, so the title reads, for example,
            // 5/100.
            string  no = ((TestInfo)PivotTest.SelectedItem).TextID;
            PivotTest.Title = "随机练习" + "\t\t" + no + "/" + list.Count; 
        }

        private void cavesBack_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
