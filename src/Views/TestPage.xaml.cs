/*
 * Runs a timed mock exam. On load it draws one random question group, tops it up to 100 questions
 * from a second group, shows them in a pivot and starts a countdown from 44分59秒. As the user
 * swipes, answers go into DicUserAnswer keyed by question number, and questions with a non-empty
 * ErrorID go into RightList. Submitting or running out of time stops the timer, removes each
 * question whose ID equals a RightList ErrorID, stores the rest in App.ErrorTests and opens the
 * result page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using 驾照一考通.Models;
using 驾照一考通.Services;
using System.Windows.Threading;

namespace 驾照一考通.Views
{
    public partial class TestPage : PhoneApplicationPage
    {
        /// <summary>
        /// Number of the question on screen, shown in the title. It starts at 1 and is updated by
        /// PivotTest_SelectionChanged.
        /// </summary>
        private string testId = "1";
        /// <summary>
        /// minutes and second hold the remaining time that timer_Tick counts down.
        /// </summary>
        private int minutes;
        private int second;
        private string overTime;
        //模拟题库
        List<TestInfo> list = new List<TestInfo>();
        /// <summary>
        /// Questions seen with a non-empty ErrorID, one per ErrorID, filled by
        /// PivotTest_ManipulationDelta.
        /// </summary>
        List<TestInfo> RightList = new List<TestInfo>();
        //定时器
        DispatcherTimer timer = new DispatcherTimer();

        //存储用户选择的答案
        Dictionary<string, string> DicUserAnswer = new Dictionary<string, string>();

        // 构造函数
        public TestPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Everything is rebuilt each time the page loads, so a returning visit starts a new
            // exam with an empty answer record.
            App.ErrorTests = new List<TestInfo>();
            list = new List<TestInfo>();
            RightList = new List<TestInfo>();
            DicUserAnswer = new Dictionary<string, string>();
           
            LoadData ld = new LoadData();
            Random random = new Random();
            // Next's upper bound is exclusive, so the main group is 1 to 7.
            int iRandom = random.Next(1, 8); //随机出一部分
            int itext = 1;
            // Enumerated only once here, so the TextID set in the loop stays on the objects added
            // to list.
            IEnumerable<TestInfo> testInfo7 = ld.GetTestData(iRandom.ToString());
            foreach (var item in testInfo7)
            {
                if (item.RandomID == iRandom.ToString())
                {
                    // TextID numbers the questions 1..n in display order. It is the DicUserAnswer
                    // key and the position shown in the title.
                    item.TextID = itext.ToString();
                    list.Add(item);
                    itext++;
                }
            }
            // Tops the exam up to 100 questions from group 8 or 9. Example: a main group of 80
            // gives BuLine 20, so the first 20 questions of the second group are added as numbers
            // 81 to 100. A short second group leaves fewer than 100 questions, and a main group of
            // 100 or more is used as it is.
            if (list.Count < 100)
            {
                int BuLine = 100 - list.Count;
                iRandom = random.Next(8, 10);
                List<TestInfo> testInfo89 = ld.GetTestData(iRandom.ToString(), BuLine);
                itext = list.Count + 1; //随机之前的题 已经存储在List 里了
                foreach (var item in testInfo89)
                {
                    if (item.RandomID == iRandom.ToString())
                    {
                        item.TextID = itext.ToString();
                        list.Add(item);
                        itext++;
                    }
                    
                }
            }


         
            PivotTest.ItemsSource = list;//列表填充数据
            // Starting at 44:59 and counting one second per tick, the display reaches 0:00 after
            // 2699 ticks, roughly 45 minutes.
            minutes = 44; //随机 45
            second = 59;
            overTime = minutes + "分" + second + "秒";
            timer.Interval = TimeSpan.FromSeconds(1);
            // Removing before adding keeps a single handler when Loaded runs again on the same
            // page instance, so the clock never ticks twice per second.
            timer.Tick -= new EventHandler(timer_Tick);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();


            PivotTest.Title = "模拟考试\t\t" + 1 + "/" + list.Count + "\t\t\t剩余时间：" + overTime;
        }


        /// <summary>
        /// 时间定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Tick(object sender, EventArgs e)
        {
            // The value is decremented first and then normalised. While minutes remain, a second
            // below zero borrows a minute, so 1:00 becomes 0:59 on the next tick.
            second--;
            if (minutes > 0)
            {
                if (second < 0)
                {
                    minutes--;
                    second = 59;
                    overTime = minutes + "分" + second + "秒"; PivotTest.Title = "模拟考试\t\t" + 1 + "/" + list.Count + "\t\t\t剩余时间：" + overTime;
                }
                overTime = minutes + "分" + second + "秒"; PivotTest.Title = "模拟考试\t\t" + testId + "/" + list.Count + "\t\t\t剩余时间：" + overTime;

            }
            else if (minutes == 0)
            {
                // With no minutes left, the exam ends on the tick that brings second to 0, one
                // tick after 0分1秒 is shown.
                if (second == 0)
                {
                     timer.Stop();
                     // These steps match the submit branch of txtBlockExitOk_Tap.
                     TestInfo test = (TestInfo)PivotTest.SelectedItem; //获取到当前用户选择的题目
                     if (test == null)
                     {
                         test = list[0];
                     }
                     // The question on screen may not have gone through ManipulationDelta yet, so
                     // it is removed here directly when its ErrorID is set.
                     if (test.ErrorID != "")
                     {
                         list.Remove(test);
                     }
                     if (RightList.Count == 0)
                     {
                         // App.ErrorTests receives the same list object the pivot uses, not a
                         // copy.
                         App.ErrorTests = list;
                     }
                     else
                     {
                         for (int i = 0; i < RightList.Count; i++)
                         {
                             //从总的题目中移除正确的题目
                             foreach (var Relitem in list)
                             {
                                 // break leaves the foreach right after Remove, because changing a
                                 // List during its enumeration makes the next step throw. It also
                                 // means at most one question is removed per RightList entry.
                                 if (Relitem.ID == RightList[i].ErrorID)
                                 {
                                     list.Remove(Relitem);
                                     break;
                                 }
                             }
                         }
                         App.ErrorTests = list;
                     }
                     NavigationService.Navigate(new Uri("/Views/TestResultPage.xaml", UriKind.Relative));

                }
                else
                {
                    overTime = minutes + "分" + second + "秒"; 
                    PivotTest.Title = "模拟考试\t\t" + testId + "/" + list.Count + "\t\t\t剩余时间：" + overTime;
                }
            }
        }

        /// <summary>
        /// 题目切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PivotTest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TestInfo test = (TestInfo)PivotTest.SelectedItem; //获取到当前用户选择的题目
            // TextID is the 1-based display number set in Loaded, for example "57" for the 57th
            // question.
            testId = test.TextID;
            overTime = minutes + "分" + second + "秒"; PivotTest.Title = "模拟考试\t\t" + testId + "/" + list.Count + "\t\t\t剩余时间：" + overTime;
            // Puts the stored answer back on the question as UserAnswerPre.
            if (DicUserAnswer.ContainsKey(test.TextID)) //如果已经答过，切换之后 回填之前选择的答案
            {
                test.UserAnswerPre = DicUserAnswer[test.TextID];
            }
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            txtBlockExitOk.Text = "提交";
            txtblockMessage.Text = "确定提交本次模拟考试吗？";
            canvesExit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 滑动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PivotTest_ManipulationDelta(object sender, System.Windows.Input.ManipulationDeltaEventArgs e)
        {
            TestInfo test = (TestInfo)PivotTest.SelectedItem; //获取到当前用户选择的题目
            // Before any selection the pivot shows the first question, so list[0] is used.
            if (test == null)
            {
                test = list[0];
            }
            // Only the first non-empty answer for each question is kept; a later change of answer
            // does not overwrite DicUserAnswer.
            if (test != null && !string.IsNullOrEmpty(test.UserAnswer) && !DicUserAnswer.ContainsKey(test.TextID))
            {
                DicUserAnswer[test.TextID] = test.UserAnswer;
            }
            // Questions with an empty ErrorID are not recorded. The loop keeps RightList to one
            // entry per ErrorID, since this handler fires repeatedly during a single swipe.
            if (test.ErrorID == "") return;
            foreach (var item in RightList)
            {
                if (test.ErrorID == item.ErrorID) return;
            }
            RightList.Add(test);
        }

        /// <summary>
        /// 退出考试
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // Back is always cancelled. The first press opens the prompt with OK labelled 确定, and
            // the next press closes it; the exam is left only through txtBlockExitOk_Tap.
            if(canvesExit.Visibility==Visibility.Collapsed)
            {
                txtblockMessage.Text = "确认退出模拟考试吗？";
                txtBlockExitOk.Text = "确定";
                canvesExit.Visibility = Visibility.Visible;
                e.Cancel = true;
            }
            else
            {
                canvesExit.Visibility = Visibility.Collapsed;
                e.Cancel = true;
            }
            
            base.OnBackKeyPress(e);
        }

        /// <summary>
        /// 退出或提交模拟考试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBlockExitOk_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // 确定 comes from OnBackKeyPress and leaves the exam without a result. Any other label,
            // such as 提交 from btnSubmit_Click, submits the exam.
            if (txtBlockExitOk.Text == "确定")
            {
                timer.Stop();
                canvesExit.Visibility = Visibility.Collapsed;
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
            else
            {

                //停止定时器
                timer.Stop();
                TestInfo test = (TestInfo)PivotTest.SelectedItem; //获取到当前用户选择的题目
                if (test == null)
                {
                    test = list[0];
                }
                if (test.ErrorID != "")
                {
                    list.Remove(test);
                }
                if (RightList.Count == 0)
                {
                    App.ErrorTests = list;
                }
                else
                {
                    for (int i = 0; i < RightList.Count; i++)
                    {
                        //从总的题目中移除正确的题目
                        foreach (var item in list)
                        {
                            if (item.ID == RightList[i].ErrorID)
                            {
                                list.Remove(item);
                                break;
                            }
                        }
                    }
                    // As on timeout, App.ErrorTests receives the pivot's own list object.
                    App.ErrorTests = list;
                }
                canvesExit.Visibility = Visibility.Collapsed;
                NavigationService.Navigate(new Uri("/Views/TestResultPage.xaml", UriKind.Relative));
                
            }
        }

        private void txtBlockExitCancle_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Hides the prompt only. The timer was never stopped, so time keeps counting while the
            // prompt is open.
            canvesExit.Visibility = Visibility.Collapsed;
        }



    }
}
