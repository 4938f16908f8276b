/*
 * A Windows Phone user control that shows one multiple-choice question and records which option
 * the user picks. Values set on its dependency properties go through static change callbacks into
 * instance setters, which fill the XAML text blocks, the image and the radio buttons. Options C
 * and D collapse when given empty text. Tapping an option's text, or replaying an earlier answer
 * through UserAnswerPre, only checks a radio button; the Checked handlers then write UserAnswer,
 * the letter label and ErrorId. IsRight and ErrorId both rest on an exact string match between
 * UserAnswer and RightAnswer, so RightAnswer needs to hold one of "A" to "D" for either to report
 * a match.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace 驾照一考通
{
    
    public partial class TestContorl : UserControl
    {
        //属性
        #region 属性
        public string UserAnswerPre
        {
            // Setting this replays a stored answer: its callback checks the matching radio button,
            // and that radio's Checked handler then sets UserAnswer as a tap would.
            get
            {
                return (string)GetValue(UserAnswerPreProperty);
            }
            set
            {
                SetValue(UserAnswerPreProperty, value);
            }
        }
        public string TestID
        {
            get
            {
                return (string)GetValue(TestIDProperty);
            }
            set
            {
                SetValue(TestIDProperty, value);
            }
        }
        /// <summary>
        /// Plain int with default 0 and no change callback, so setting it updates no control.
        /// </summary>
        public int Scores
        {
            set
            {
                SetValue(ScoresProperty, value);
            }
            get
            {
                return (int)GetValue(ScoresProperty);
            }
        }
        /// <summary>
        /// Holds TestID while the checked option equals RightAnswer and an empty string otherwise;
        /// in this control only the four Checked handlers write it.
        /// </summary>
        public string ErrorId
        {
            get
            {
                return (string)GetValue(ErrorIdProperty);
            }
            set
            {
                SetValue(ErrorIdProperty, value);
            }
        }
        /// <summary>
        /// Starts as an empty string and becomes a single letter "A" to "D" once a radio button is
        /// checked.
        /// </summary>
        public string UserAnswer
        {
            get
            {
                return (string)GetValue(UserAnswerProperty);
            }
            set
            {
                SetValue(UserAnswerProperty, value);
            }
        }
        /// <summary>
        /// The comparisons in the Checked handlers and IsRight are ordinal and case sensitive, so
        /// "a" never matches a checked option.
        /// </summary>
        public string RightAnswer
        {
            set
            {
                SetValue(RightAnswerProperty, value);
            }
            get
            {
                return (string)GetValue(RightAnswerProperty);
            }
        }
        //题目图片
        public string ImgUri
        {
            get
            {
                return (string)GetValue(ImgUriProperty);
            }
            set
            {
                SetValue(ImgUriProperty, value);
            }
        }
        //题目
        public string TopicText
        {
            set
            {
                SetValue(TopicProperty, value);
            }
            get
            {
                return (string)(GetValue(TopicProperty));
            }
        }
        //选项A
        public string AText
        {
            set
            {
                SetValue(TxtAProperty, value);
            }
            get
            {
                return (string)GetValue(TxtAProperty);
            }
        }
        //选项B
        public string BText
        {
            set
            {
                SetValue(TxtBProperty, value);
            }
            get
            {
                return (string)GetValue(TxtBProperty);
            }
        }
        //选项C
        public string CText
        {
            set
            {
                SetValue(TxtCProperty, value);
            }
            get
            {
                return (string)GetValue(TxtCProperty);
            }
        }
        //选项D
        public string DText
        {
            set
            {
                SetValue(TxtDProperty, value);
            }
            get
            {
                return (string)GetValue(TxtDProperty);
            }
        }

        

        #endregion
        //题目图片
        private static readonly DependencyProperty ImgUriProperty = DependencyProperty.Register(
           "ImgUri", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, ImgUriPropertyChangedCallBack));

        /// <summary>
        /// 问题控件,题目方法
        /// </summary>
        private static readonly DependencyProperty TopicProperty = DependencyProperty.Register(
            "TopicText", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, TopicPropertyCallback));
        //选项A
        private static readonly DependencyProperty TxtAProperty = DependencyProperty.Register(
           "AText", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, ATextPropertyCallback));
        //选项B
        private static readonly DependencyProperty TxtBProperty = DependencyProperty.Register(
            "BText", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, BTextPropertyCallback));
        //选项C
        private static readonly DependencyProperty TxtCProperty = DependencyProperty.Register(
            "CText", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, CTextPropertyCallback));
        //选项D
        private static readonly DependencyProperty TxtDProperty = DependencyProperty.Register(
            "DText", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, DTextPropertyCallback));
        //正确答案
        private static readonly DependencyProperty RightAnswerProperty = DependencyProperty.Register(
            "RightAnswer", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, RightAnswerPropertyCallback));
        //题目ID
        private static readonly DependencyProperty TestIDProperty = DependencyProperty.Register(
            "TestID", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, TestIDPropertyCallback));

        private static readonly DependencyProperty ScoresProperty = DependencyProperty.Register(
            "Scores", typeof(int), typeof(TestContorl), new PropertyMetadata(0));

        
        private static readonly DependencyProperty ErrorIdProperty = DependencyProperty.Register(
            "ErrorId", typeof(string), typeof(TestContorl), new PropertyMetadata(""));

        //回顾测试答案赋值
        private static readonly DependencyProperty UserAnswerPreProperty = DependencyProperty.Register(
            "UserAnswerPre", typeof(string), typeof(TestContorl), new PropertyMetadata(string.Empty, UserAnswerPrePropertyCallBack));
        //用户本次选项
        private static readonly DependencyProperty UserAnswerProperty = DependencyProperty.Register(
            "UserAnswer", typeof(string), typeof(TestContorl), new PropertyMetadata(""));
        //题目和选项，属性赋值方法
        #region 属性赋值方法
        //题目图片
        private static void ImgUriPropertyChangedCallBack(DependencyObject sender,
          DependencyPropertyChangedEventArgs args)
        {
            // A null or empty URI returns early, so the previous picture stays in imgTopic rather
            // than being cleared.
            string strUri = (string)args.NewValue;
            if (string.IsNullOrEmpty(strUri))
            {
                return;
            }
            // The property is registered with TestContorl as owner, so sender is this control or a
            // subclass of it.
            TestContorl o = sender as TestContorl;
            o.setImg(strUri);
        }

        //题目
        private static void TopicPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Clearing TopicText likewise keeps the old question text on screen, because only
            // non-empty values reach setTopic.
            string strTopic = (string)args.NewValue;
            if (string.IsNullOrEmpty(strTopic))
            {
                return;
            }
            TestContorl o = sender as TestContorl;
            o.setTopic(strTopic);
        }

        //选项A
        private static void ATextPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Unlike C and D, an empty A leaves the old text and the radio button visible.
            string strA = (string)args.NewValue;
            if (string.IsNullOrEmpty(strA))
            {
                return;
            }
            TestContorl o = sender as TestContorl;
            o.setA(strA);

        }
        //选项B
        private static void BTextPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            string strB = (string)args.NewValue;
            if (string.IsNullOrEmpty(strB))
            {
                return;
            }
            TestContorl o = sender as TestContorl;
            o.setB(strB);

        }
        //选项C，如果为空则隐藏
        private static void CTextPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Empty text collapses both the label and its radio button, so a question with two
            // options shows only A and B. A later non-empty value makes both visible again before
            // the text is written.
            TestContorl o = sender as TestContorl;
            string strC = (string)args.NewValue;
            if (string.IsNullOrEmpty(strC))
            {
                o.txtC.Visibility = Visibility.Collapsed;
                o.rbtnC.Visibility = Visibility.Collapsed;
                return;
            }
            o.txtC.Visibility = Visibility.Visible;
            o.rbtnC.Visibility = Visibility.Visible;
            o.setC(strC);

        }
        //选项D，如果为空则隐藏
        private static void DTextPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Same rule as option C: setting DText to "" after a four-option question hides D
            // again.
            TestContorl o = sender as TestContorl;
            string strD = (string)args.NewValue;
            if (string.IsNullOrEmpty(strD))
            {
                o.txtD.Visibility = Visibility.Collapsed;
                o.rbtnD.Visibility = Visibility.Collapsed;
                return;
            }
            o.txtD.Visibility = Visibility.Visible;
            o.rbtnD.Visibility = Visibility.Visible;
            o.setD(strD);

        }
        //正确答案★
        private static void RightAnswerPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // An empty answer returns early, so txtRightAnswer keeps the text of the previous
            // answer.
            string strRight = (string)args.NewValue;
            if (string.IsNullOrEmpty(strRight))
            {
                return;
            }
            TestContorl o = sender as TestContorl;
            o.setRightAnswer(strRight);
        }

        //包含题目ID
        private static void TestIDPropertyCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            string strID = (string)args.NewValue;
            if (string.IsNullOrEmpty(strID))
            {
                return;
            }
            TestContorl o = sender as TestContorl;
            o.setTestID(strID);

        }
        private static void UserAnswerPrePropertyCallBack(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Only a non-empty earlier answer is replayed; an empty one leaves the current
            // selection as it is.
            string userAnswerPre = (string)args.NewValue;
            if (string.IsNullOrEmpty(userAnswerPre))
            {
                return;
            }

            TestContorl o = sender as TestContorl;
            o.SetUserAnswer(userAnswerPre);
        }
        #endregion
        //定义
        #region 定义
        List<string> IdList = new List<string>();
        
        public TestContorl()
        {
            // InitializeComponent creates the named elements (txtA, rbtnA, imgTopic, textBlock1
            // and others) that every change callback and handler writes to.
            InitializeComponent();
        }

        /// <summary>
        /// Tapping an option's text only checks its radio button, and the radio's Checked handler
        /// records the answer, so taps and direct radio presses share one path. If that option is
        /// already checked, no Checked event fires and nothing changes.
        /// </summary>
        private void txtA_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            rbtnA.IsChecked = true;
        }

        private void txtB_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            rbtnB.IsChecked = true;
        }

        private void txtC_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            rbtnC.IsChecked = true;
        }

        private void txtD_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            rbtnD.IsChecked = true;
        }
        #endregion
        //RadioButton 事件处理方法
        private void rbtnA_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the letter in textBlock1, stores it in UserAnswer and only then compares it
            // with RightAnswer. With RightAnswer "A", ErrorId becomes TestID; with RightAnswer
            // "C", it becomes "". The B, C and D handlers repeat this with their own letter.
            textBlock1.Text = "A";
            UserAnswer = "A";
            if (UserAnswer == RightAnswer)
            {
                ErrorId = TestID;             
            }
            else
            {
                ErrorId = "";
            }

        }

        private void rbtnB_Checked(object sender, RoutedEventArgs e)
        {          
            textBlock1.Text = "B";
            UserAnswer = "B";
            if (UserAnswer == RightAnswer)
            {
                ErrorId = TestID;
            }
            else
            {
                ErrorId = "";
            }
        }

        private void rbtnC_Checked(object sender, RoutedEventArgs e)
        {
            textBlock1.Text = "C";
            UserAnswer = "C";
            if (UserAnswer == RightAnswer)
            {
                ErrorId = TestID;
            }
            else
            {
                ErrorId = "";
            }

        }
               
            

        private void rbtnD_Checked(object sender, RoutedEventArgs e)
        {           
            textBlock1.Text = "D";
            UserAnswer = "D";
            if (UserAnswer == RightAnswer)
            {
                ErrorId = TestID;
            }
            else
            {
                ErrorId = "";
            }

        }
        /// <summary>
        /// Exact string comparison of the two properties. Both default to "", so if no option is
        /// checked and RightAnswer was never set, this returns true.
        /// </summary>
        public bool IsRight()
        {
            if(UserAnswer == RightAnswer)
            {
                return true;
            }else
            {
                return false;
            }
           
        }

        //设置组件中的属性
        #region 设置组件中属性方法

        //题目图片
        private void setImg(string strUri)
        {
            // UriKind.RelativeOrAbsolute accepts either a relative path or an absolute URI.
            imgTopic.Source = new BitmapImage(new Uri(strUri, UriKind.RelativeOrAbsolute));
        }

        //题目
        public void setTopic(string strTopic)
        {
            txtTopic.Text = strTopic;
        }

        private void setA(string strA){
            txtA.Text = strA;
        }
        private void setB(string strB)
        {
            txtB.Text = strB;
        }
        private void setC(string strC)
        {
            txtC.Text = strC;
        }
        private void setD(string strD)
        {
            txtD.Text = strD;
        }
        private void setRightAnswer(string strAnswer)
        {
            // The leading newline makes the answer start on the second line of txtRightAnswer.
            txtRightAnswer.Text = "\n" + strAnswer;
        }
        private void setTestID(string strID)
        {
            // Reads the TestID property instead of the parameter; inside the change callback both
            // already hold the new value.
            TextID.Text = TestID;
        }
        #endregion

        /// <summary>
        /// Starts false, so the first tap enlarges the image to 200x200 and the next shrinks it
        /// back to 150x150; the flag flips on every tap.
        /// </summary>
        bool isBig;
        private void imgTopic_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            if (!isBig)
            {
                imgTopic.Height = 200;
                imgTopic.Width = 200;
                isBig = true;
            }
            else
            {
                imgTopic.Height = 150;
                imgTopic.Width = 150;
                isBig = false;
            }
        }

        /// <summary>
        /// Checking the matching radio button raises its Checked handler, which sets UserAnswer,
        /// textBlock1 and ErrorId exactly as a tap would. Any value other than exactly "A", "B",
        /// "C" or "D" is ignored.
        /// </summary>
        protected void SetUserAnswer( string userAnswerPre)
        {
            if (userAnswerPre == "A")
            {
                rbtnA.IsChecked = true;
            }
            else if (userAnswerPre == "B")
            {
                rbtnB.IsChecked = true;
            }
            else if (userAnswerPre == "C")
            {
                rbtnC.IsChecked = true;
            }
            else if (userAnswerPre == "D")
            {
                rbtnD.IsChecked = true;

            }
        }
    }
}
