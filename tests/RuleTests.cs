/*
 * Checks rules the app keeps beneath its screens: how the question bank splits into chapters and
 * how a draw of 100 is made, how a practice question marks a choice and hides missing ones, and
 * how the mock exam scores, times out and is left. It also checks how the wrong-answer store grows
 * and is cleared. Most tests drive the app through Phone. The bank and store tests call LoadData
 * directly, creating a Phone first so that the working folder is the install folder, where the
 * relative path Data/test1.xml resolves, and the store starts empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Xunit;
using 驾照一考通.Models;
using 驾照一考通.Services;

namespace 驾照一考通.Tests
{
    public class BankRules
    {
        [Fact]
        public void EveryQuestionIsInOneOfTheSevenChapters()
        {
            new Phone();
            LoadData data = new LoadData();
            int total = XDocument.Load("Data/test1.xml").Descendants("textData").Count();
            // Chapters are numbered 1 to 7; each must be non-empty, and together their counts must
            // equal the number of textData entries in the file.
            int[] chapters = Enumerable.Range(1, 7).Select(n => data.GetZHTestData(n.ToString()).Count).ToArray();
            Assert.All(chapters, count => Assert.True(count > 0));
            Assert.Equal(total, chapters.Sum());
        }

        [Fact]
        public void EveryDrawReachesHundred()
        {
            new Phone();
            LoadData data = new LoadData();
            foreach (string first in new[] { "1", "2", "3", "4", "5", "6", "7" })
                foreach (string topUp in new[] { "8", "9" })
                {
                    // For each first set 1 to 7 paired with top-up set 8 or 9, the top-up set must
                    // supply all 100 − count still needed, for example 40 when the first set gives
                    // 60.
                    int count = data.GetTestData(first).Count();
                    Assert.Equal(100, count + data.GetTestData(topUp, 100 - count).Count);
                }
        }

        [Fact]
        public void DrawTopsUpFromOneSetAndNumbersOn()
        {
            List<TestInfo> items = new Phone().Do("tap HTSuiji").Pivot.Items.Cast<TestInfo>().ToList();
            string first = items[0].RandomID;
            int firstCount = items.Count(t => t.RandomID == first);
            Assert.Contains(first, new[] { "1", "2", "3", "4", "5", "6", "7" });
            // A draw opens with every question of its first set in one block. Among the sets after
            // that block exactly one is 8 or 9, so a draw taken wholly from its first set fails
            // here, and TextID numbers all 100 in order from 1.
            Assert.True(items.Take(firstCount).All(t => t.RandomID == first));
            Assert.Single(items.Skip(firstCount).Select(t => t.RandomID).Distinct(), id => id == "8" || id == "9");
            Assert.Equal(Enumerable.Range(1, 100).Select(n => n.ToString()), items.Select(t => t.TextID));
        }
    }

    public class PracticeRules
    {
        [Fact]
        public void AnotherChoiceMovesTheCheckAndTheVerdict()
        {
            Phone phone = new Phone().Do("tap HTSuiji");
            string right = phone.Current.RightAnswer;
            string wrong = right == "A" ? "B" : "A";
            phone.AnswerRight();
            // Tapping the text beside a choice selects it just as its radio button does, moving
            // the check and turning the verdict to wrong.
            phone.Do("tap txt" + wrong);
            Assert.Equal("( )", phone.Shown("rbtn" + right));
            Assert.Equal("(x)", phone.Shown("rbtn" + wrong));
            Assert.Equal("亲，答错了！正确答案是：" + right, phone.Shown("txtRightAnswer"));
        }

        [Fact]
        public void TrueFalseQuestionHasNoThirdOrFourthChoice()
        {
            Phone phone = new Phone().Do("tap HTSuiji");
            while (phone.Current.TxtC != null) phone.Do("swipe");
            Assert.Null(phone.Shown("rbtnC"));
            Assert.Null(phone.Shown("txtD"));
            while (phone.Current.TxtC == null) phone.Do("swipe");
            Assert.Equal("( )", phone.Shown("rbtnC"));
            Assert.Equal(phone.Current.TxtD, phone.Shown("txtD"));
            // An empty text from the start hides the row; text again after an empty one shows it.
            UserTest practice = new UserTest { DText = "", CText = "x" };
            practice.CText = "";
            practice.CText = "y";
            TestContorl exam = new TestContorl { DText = "", CText = "x" };
            exam.CText = "";
            exam.CText = "y";
            foreach (UserControl control in new UserControl[] { practice, exam })
            {
                Assert.Equal(Visibility.Collapsed, ((FrameworkElement)control.FindName("rbtnD")).Visibility);
                Assert.Equal(Visibility.Visible, ((FrameworkElement)control.FindName("rbtnC")).Visibility);
            }
        }
    }

    public class ExamRules
    {
        [Fact]
        public void TimeOutSubmitsByItself()
        {
            Phone phone = new Phone().Do("tap HTTest");
            phone.AnswerRight();
            // The clock started at 44分59秒: after 2600 s the exam is still open, and another 100 s
            // brings the total to 2700 s (45 minutes), so the exam submits itself with its one
            // right answer.
            phone.Do("wait 2600");
            Assert.Equal("TestPage", phone.Page);
            phone.Do("wait 100");
            Assert.Equal("TestResultPage", phone.Page);
            Assert.Equal("1", phone.Shown("textBlockResult"));
        }

        [Fact]
        public void RightAnswerChangedToWrongAfterSwipeCountsWrong()
        {
            Phone phone = new Phone().Do("tap HTTest");
            phone.AnswerRight();
            // Swiping forward and back returns to question 1, where the new wrong choice replaces
            // the earlier right one, so no answer counts as right.
            phone.Do("swipe", "swipe back");
            phone.AnswerWrong();
            phone.Do("swipe", "tap btnSubmit", "tap txtBlockExitOk");
            Assert.Equal("0", phone.Shown("textBlockResult"));
            Assert.Equal("100", phone.Shown("textErroResult"));
        }

        [Fact]
        public void AllRightScoresHundred()
        {
            Phone phone = new Phone().Do("tap HTTest");
            for (int i = 0; i < 100; i++)
            {
                phone.AnswerRight();
                // No swipe follows the hundredth answer, so the selection stays on question 100.
                if (i < 99) phone.Do("swipe");
            }
            phone.Do("tap btnSubmit", "tap txtBlockExitOk");
            Assert.Equal("恭喜您，全部答对！", phone.Shown("textBlockShowMess"));
            Assert.Equal("100", phone.Shown("textBlockResult"));
            Assert.Equal("0", phone.Shown("textErroResult"));
            Assert.Null(phone.Shown("btnShowError"));
        }

        [Fact]
        public void BackAsksBeforeLeavingTheExam()
        {
            Phone phone = new Phone().Do("tap HTTest", "back");
            Assert.Equal("确认退出模拟考试吗？", phone.Shown("txtblockMessage"));
            // A second Back while the dialog is open only closes it and keeps the exam going.
            phone.Do("back");
            Assert.Null(phone.Shown("txtblockMessage"));
            Assert.Equal("TestPage", phone.Page);
            // After leaving with OK, running the clock past the 2700 s limit must not bring up the
            // result page over MainPage.
            phone.Do("back", "tap txtBlockExitOk", "wait 2700");
            Assert.Equal("MainPage", phone.Page);
        }
    }

    public class ErrorBookRules
    {
        [Fact]
        public void EmptyBookOffersTheExam()
        {
            Phone phone = new Phone().Do("tap HTError");
            Assert.Equal("考试", phone.Shown("txtBlockExitOk"));
            phone.Do("tap txtBlockExitCancle");
            Assert.Null(phone.Shown("txtBlockMessage"));
            // Cancel only closes the dialog, so HTError can be tapped again; OK in that dialog
            // opens TestPage.
            phone.Do("tap HTError", "tap txtBlockExitOk");
            Assert.Equal("TestPage", phone.Page);
        }

        [Fact]
        public void SaveAddsToTheStoreAndDeleteSaysWhetherThereWasOne()
        {
            new Phone();
            LoadData data = new LoadData();
            data.SaveErrorTests(data.GetTestData("3", 2));
            data.SaveErrorTests(data.GetTestData("4", 3));
            Assert.Equal(5, data.LoadErrorTests().Count);
            // Saving 2 entries and then 3 leaves 5, so each save adds to the store; DeleteError
            // returns 1 when it removed entries and 2 when there were none.
            Assert.Equal(1, data.DeleteError());
            Assert.Equal(2, data.DeleteError());
            Assert.Empty(data.LoadErrorTests());
        }
    }
}
