/*
 * A question card control. Each question field (image, stem, four options, correct answer) is a
 * dependency property, and its change callback copies a non-empty value into a named element of
 * the layout. Picking an option, by its radio button or by tapping its text, stores a letter in
 * UserAnswer, compares it with RightAnswer and shows a verdict in txtRightAnswer. The show/hide
 * button, a tap on txtRightAnswer and each selection all toggle txtRightAnswer's visibility, and
 * the button's label serves as the record of that state. IsRight lets a host read the outcome
 * after a selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;


namespace 驾照一考通
{
    public partial class UserTest : UserControl
    {
        /// <summary>
        /// Registered under "ImgUri" with an empty default. The callback ignores empty values, so
        /// the default never loads an image, and setting the value back to empty leaves the
        /// previous picture showing.
        /// </summary>
        private

        static readonly DependencyProperty ImgUriProperty =
                    DependencyProperty.Register("ImgUri", typeof(string), typeof(UserTest), new PropertyMetadata(string.Empty,
                        new PropertyChangedCallback(ImgUriPropertyChangedCallBack)));

        /// <summary>
        /// Registered under the name "TopicText" rather than the field's name; bindings and the
        /// TopicText wrapper below both use that registered name.
        /// </summary>
        private static readonly DependencyProperty TopicProperty = DependencyProperty.Register("TopicText", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              TopicPropertyCallback)));
        /// <summary>
        /// The four option properties are registered as AText to DText. A and B ignore empty
        /// values, while C and D treat an empty value as a signal to hide their row.
        /// </summary>
        private static readonly DependencyProperty TxtAProperty = DependencyProperty.Register("AText", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              ATextPropertyCallback)));
        private static readonly DependencyProperty TxtBProperty = DependencyProperty.Register("BText", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              BTextPropertyCallback)));
        private static readonly DependencyProperty TxtCProperty = DependencyProperty.Register("CText", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              CTextPropertyCallback)));
        private static readonly DependencyProperty TxtDProperty = DependencyProperty.Register("DText", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              DTextPropertyCallback)));
        /// <summary>
        /// RightAnswer is used twice: its callback writes it into txtRightAnswer, and the Checked
        /// handlers compare it with the chosen letter, so only a value of exactly "A", "B", "C" or
        /// "D" can ever match a selection.
        /// </summary>
        private static readonly DependencyProperty RightAnswerProperty = DependencyProperty.Register("RightAnswer", typeof(string),
                                                                                     typeof(UserTest),
                                                                                     new PropertyMetadata(string.Empty,
                                                                                                          new PropertyChangedCallback(
                                                                                                              RightAnswerPropertyCallback)));

        /// <summary>
        /// Letter of the chosen option, written by the Checked handlers or setAnswer and read by
        /// IsRight; it stays null until one of them runs.
        /// </summary>
        public string UserAnswer;
        //用于点击图片放大、缩小
        private bool isBig = false;

        #region CallBack
        /*  依赖属性
        /**********************************图片的地址********************************/
        private static void ImgUriPropertyChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Null or empty values return early, so no Uri is built and the image currently shown
            // stays in place.
            string strUri = (string)args.NewValue;
            if (String.IsNullOrEmpty(strUri))
            {
                return;
            }
            // The property is registered on UserTest, so sender is the control instance whose
            // value changed.
            UserTest userTest = sender as UserTest;
            userTest.setImg(strUri);
        }

        /*题干*/
        private static void TopicPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            string strTopic = (string)args.NewValue;

            if (String.IsNullOrEmpty(strTopic))
            {
                return;
            }
            UserTest userTest = sender as UserTest;
            userTest.setTopic(strTopic);
        }
        /*答案A*/
        private static void ATextPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // An empty option text returns early, leaving whatever text A showed before.
            string strA = (string)args.NewValue;

            if (String.IsNullOrEmpty(strA))
            {
                return;
            }
            UserTest userTest = sender as UserTest;
            userTest.setA(strA);
        }
        /*答案B*/
        private static void BTextPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            string strB = (string)args.NewValue;

            if (String.IsNullOrEmpty(strB))
            {
                return;
            }
            UserTest userTest = sender as UserTest;
            userTest.setB(strB);
        }
        /*答案C*/
        private static void CTextPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            //答案控件隐藏
            
            UserTest userTest = sender as UserTest;
            // An empty value collapses both the text and its radio button, so a question with only
            // A and B shows no blank rows. A later non-empty value makes both visible again and
            // fills the text.
            string text = (string)args.NewValue;
            if (String.IsNullOrEmpty(text))
            {
                userTest.txtC.Visibility = Visibility.Collapsed;
                userTest.rbtnC.Visibility = Visibility.Collapsed;
            }
            else
            {
                userTest.txtC.Visibility = Visibility.Visible;
                userTest.rbtnC.Visibility = Visibility.Visible;
                userTest.setC(text);
            }
      
        }

        /*答案D*/
        private static void DTextPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            //答案控件隐藏
            UserTest userTest = sender as UserTest;
            // Same handling as option C: the D row is hidden while its text is empty and shown
            // again once it is filled.
            string text = (string)args.NewValue;
            if (String.IsNullOrEmpty(text))
            {
                userTest.txtD.Visibility = Visibility.Collapsed;
                userTest.rbtnD.Visibility = Visibility.Collapsed;
            }
            else
            {
                userTest.txtD.Visibility = Visibility.Visible;
                userTest.rbtnD.Visibility = Visibility.Visible;
                userTest.setD(text);
            }

        }

        /*正确答案*/
        private static void RightAnswerPropertyCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            string text = (string)args.NewValue;
            if (String.IsNullOrEmpty(text))
            {
                return;
            }
            UserTest userTest = sender as UserTest;
            // The answer appears after a line break in txtRightAnswer; choosing an option later
            // replaces this content with the verdict message.
            userTest.setRightAnswer(text);
        }
        #endregion

        #region
        /*依赖属性的封建*/
        public UserTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrappers go through GetValue/SetValue, so setting them from code runs the same
        /// change callbacks as a binding would.
        /// </summary>
        public string RightAnswer
        {
            get { return (string)GetValue(RightAnswerProperty); }
            set { SetValue(RightAnswerProperty, value); }
        }

        public string ImgUri
        {
            get { return (String)GetValue(ImgUriProperty); }
            set { SetValue(ImgUriProperty, value); }
        }

        public string TopicText
        {
            get { return (string)GetValue(TopicProperty); }
            set { SetValue(TopicProperty, value); }
        }

        public string AText
        {
            get { return (string)GetValue(TxtAProperty); }
            set { SetValue(TxtAProperty, value); }
        }
        public string BText
        {
            get { return (string)GetValue(TxtBProperty); }
            set { SetValue(TxtBProperty, value); }
        }
        public string CText
        {
            get { return (string)(GetValue(TxtCProperty)); }
            set { SetValue(TxtCProperty, value); }
        }
        public string DText
        {
            get { return (string)GetValue(TxtDProperty); }
            set { SetValue(TxtDProperty, value); }
        }
        #endregion

        #region
        /*4个文本框，点击文本框进行选择答案*/
        private void txtA_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Checking the radio button raises its Checked event, which records the letter and
            // shows the verdict. Tapping an option that is already checked does not raise that
            // event again.
            this.rbtnA.IsChecked = true;
        }

        private void txtB_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.rbtnB.IsChecked = true;
        }

        private void txtC_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.rbtnC.IsChecked = true;
        }

        private void txtD_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            this.rbtnD.IsChecked = true;
        }
        #endregion

        /*点击按钮显示和隐藏正确答案*/
        private void btnShowAnswer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button label doubles as the visibility state. The show label reveals
            // txtRightAnswer and swaps to the hide label, and the hide label does the reverse; any
            // other label leaves everything unchanged.
            string strShowOrHide = this.btnShowAnswer.Content.ToString();
            if (strShowOrHide == "显示答案")
            {
                this.txtRightAnswer.Visibility = Visibility.Visible;
                this.btnShowAnswer.Content = "隐藏答案";
            }
            else if (strShowOrHide == "隐藏答案")
            {
                this.txtRightAnswer.Visibility = Visibility.Collapsed;
                this.btnShowAnswer.Content = "显示答案";
            }
        }


        /*选中radiobutton后的状态改变*/
        private void rbtnA_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Example: with RightAnswer "A", tapping A sets UserAnswer to "A", the strings match
            // and the congratulation text is shown. With RightAnswer "C", the message instead
            // names C as correct.
            this.UserAnswer = "A";


            //选中答案后自动显示正确答案
            this.txtRightAnswer.Visibility = Visibility.Visible;
            // The label switches to the hide state so that the next button click hides the verdict
            // rather than trying to show it again.
            this.btnShowAnswer.Content = "隐藏答案";
            if (this.UserAnswer == this.RightAnswer)
                this.txtRightAnswer.Content = "恭喜！答对了亲^_^";
            else
                this.txtRightAnswer.Content = "亲，答错了！正确答案是：" + this.RightAnswer;
        }

        private void rbtnB_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same steps as option A, with the letter B.
            this.UserAnswer = "B";
            
            this.txtRightAnswer.Visibility = Visibility.Visible;
            this.btnShowAnswer.Content = "隐藏答案";
            if (this.UserAnswer == this.RightAnswer)
                this.txtRightAnswer.Content = "恭喜！答对了亲^_^";
            else
                this.txtRightAnswer.Content = "亲，答错了！正确答案是：" + this.RightAnswer;
        }

        private void rbtnC_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same steps as option A, with the letter C.
            this.UserAnswer = "C";

            this.txtRightAnswer.Visibility = Visibility.Visible;
            this.btnShowAnswer.Content = "隐藏答案";
            if (this.UserAnswer == this.RightAnswer)
                this.txtRightAnswer.Content = "恭喜！答对了亲^_^";
            else
                this.txtRightAnswer.Content = "亲，答错了！正确答案是：" + this.RightAnswer;
        }

        private void rbtnD_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same steps as option A, with the letter D.
            this.UserAnswer = "D";

            this.txtRightAnswer.Visibility = Visibility.Visible;
            this.btnShowAnswer.Content = "隐藏答案";
            if (this.UserAnswer == this.RightAnswer)

                this.txtRightAnswer.Content = "恭喜！答对了亲^_^";
            else
                this.txtRightAnswer.Content = "亲,答错了!，正确答案是：" + this.RightAnswer;
        }

        /*---------------------是否猜对*/
        public bool IsRight()
        {
            // Plain ordinal string equality. While nothing has been chosen, UserAnswer is null, so
            // this returns false whenever RightAnswer holds any string.
            if (this.UserAnswer == this.RightAnswer)
                return true;
            else
                return false;
        }
        /*---------------------是否猜对*/

        #region
        /*设置各属性的值*/
        //图片
        private void setImg(string strUri)
        {
            // RelativeOrAbsolute accepts both a path inside the app package and a full URI; a
            // malformed string makes the Uri constructor throw inside the property callback.
            BitmapImage bi = new BitmapImage(new Uri(strUri, UriKind.RelativeOrAbsolute));
            this.imgTopic.Source = bi;
        }
        //题干
        public void setTopic(string strTopic)
        {
            // Writes straight to the text block without touching TopicText, so after a direct call
            // the property value and the shown stem can differ.
            this.txtTopic.Text = strTopic;
        }
        //答案
        private void setA(string strA)
        {
            this.txtA.Text = strA;
        }
        private void setB(string strB)
        {
            this.txtB.Text = strB;
        }
        private void setC(string strC)
        {
            this.txtC.Text = strC;
        }
        private void setD(string strD)
        {
            this.txtD.Text = strD;
        }

        private void setRightAnswer(string strAnswer)
        {
            // The leading line break places the answer below the top edge of txtRightAnswer's
            // content.
            this.txtRightAnswer.Content = "\n" + strAnswer;
        }
        #endregion
        #region
        /*获取用户选择答案（编辑模式决定）*/
        public void setAnswer(string strAnswer)
        {
            
            // The buttons are checked in order A to D, so if more than one reports checked, the
            // later letter wins. With none checked, UserAnswer keeps its previous value.
            if (this.rbtnA.IsChecked == true)
                this.UserAnswer = "A";
            if (this.rbtnB.IsChecked == true)
                this.UserAnswer = "B";
            if (this.rbtnC.IsChecked == true)
                this.UserAnswer = "C";
            if (this.rbtnD.IsChecked == true)
                this.UserAnswer = "D";
         
        }
        #endregion
        /*点击txtReghtAnswer显示正确答案*/
        private void txtRightAnswer_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // This only hides: a tap while collapsed does nothing. The label resets so that the
            // next button click shows the answer again.
            if(this.txtRightAnswer.Visibility==Visibility.Visible)
            {
                this.txtRightAnswer.Visibility = Visibility.Collapsed;
                this.btnShowAnswer.Content = "显示答案";
            }
        }

        //点击图片之后，图片放大
        private void imgTopic_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Toggles the image between a 150 by 150 box and a 200 by 200 box, keeping isBig in
            // step with the current size.
            if (isBig == false)
            {
                this.imgTopic.Height = 200;
                this.imgTopic.Width = 200;
                isBig = true;
            }
            else
            {
                this.imgTopic.Height = 150;
                this.imgTopic.Width = 150;
                isBig = false;
            }
            
        }

    }
}
