/*
 * Runs the app's main journeys end to end through the Phone helper: the main menu and its Back
 * key, sequential and random practice, the timed mock exam and its result page, the wrong-answer
 * book, and the help and about pages. Each test builds a fresh Phone, which starts the app on
 * MainPage with an empty wrong-answer store. It then sends the same tap, swipe, back and wait
 * commands a user of the host program would type, and reads the outcome off the text screen. Tests
 * that need stored wrong answers save them through LoadData after the Phone exists, so the
 * emptying done in its constructor does not remove them.
 */
using System.Linq;
using Xunit;
using 驾照一考通.Models;
using 驾照一考通.Services;

namespace 驾照一考通.Tests
{
    public class JobTests
    {
        [Fact]
        public void MainMenuBackClosesDialogThenEndsAppThroughGameExit()
        {
            Phone phone = new Phone();
            Assert.Equal("MainPage", phone.Page);
            foreach (string tile in new[] { "HTShunxu: 顺序练习", "HTSuiji: 随机练习", "HTTest: 模拟考试",
                "HTError: 错题记录", "HTHelp: 学车技巧", "HTAbout: 关于" })
                Assert.Contains(tile, phone.Screen);
            // With the store empty, HTError brings up the txtBlockMessage dialog instead of
            // opening the book, and this Back only closes that dialog, so the app stays open.
            phone.Do("tap HTError", "back");
            Assert.False(phone.Host.Closed);
            Assert.DoesNotContain("txtBlockMessage", phone.Screen);
            // Back stack is not empty here, so only Game.Exit can end the app.
            phone.Do("tap HTTest", "back", "tap txtBlockExitOk");
            Assert.Equal("MainPage", phone.Page);
            phone.Do("back");
            Assert.True(phone.Host.Closed);
            Assert.EndsWith("app closed", phone.Output.ToString().TrimEnd());
        }

        [Fact]
        public void SequentialPracticeShowsTheChapter()
        {
            // ListBoxItemThird on the chapter list opens chapter 3, so every question's ZHNO
            // starts with 3 and the first number shown is 3001.
            Phone phone = new Phone().Do("tap HTShunxu", "tap ListBoxItemThird");
            Assert.Equal("SubsequencePage", phone.Page);
            int count = phone.Pivot.Items.Count;
            Assert.True(count > 0);
            Assert.All(phone.Pivot.Items.Cast<TestInfo>(), t => Assert.StartsWith("3", t.ZHNO));
            Assert.Contains("本章共计:" + count + "题\t\t当前题号：3001", phone.Shown("PivotTest"));
            phone.Do("swipe");
            Assert.EndsWith("当前题号：3002", phone.Shown("PivotTest"));
            // cavesBack returns to the chapter list, and by then the canvesLoading overlay must no
            // longer be on screen.
            phone.Do("tap cavesBack");
            Assert.Equal("NavigatePage", phone.Page);
            Assert.DoesNotContain("canvesLoading", phone.Screen);
        }

        [Fact]
        public void RandomPracticeDrawsHundred()
        {
            Phone phone = new Phone().Do("tap HTSuiji");
            Assert.Equal("随机练习\t\t1/100", phone.Shown("PivotTest"));
            phone.Do("swipe");
            Assert.Equal("随机练习\t\t2/100", phone.Shown("PivotTest"));
        }

        [Fact]
        public void PracticeQuestionGivesVerdictAnswerAndImage()
        {
            Phone phone = new Phone().Do("tap HTSuiji");
            phone.AnswerRight();
            Assert.Equal("恭喜！答对了亲^_^", phone.Shown("txtRightAnswer"));
            Assert.Equal("隐藏答案", phone.Shown("btnShowAnswer"));
            // Tapping the verdict hides it and flips the show-answer caption back to 显示答案; the
            // button then toggles both the verdict and its own caption.
            phone.Do("tap txtRightAnswer");
            Assert.Null(phone.Shown("txtRightAnswer"));
            Assert.Equal("显示答案", phone.Shown("btnShowAnswer"));
            phone.Do("tap btnShowAnswer");
            Assert.Equal("恭喜！答对了亲^_^", phone.Shown("txtRightAnswer"));
            phone.Do("tap btnShowAnswer");
            Assert.Null(phone.Shown("txtRightAnswer"));
            // Each tap on the image switches it between 150x150 and 200x200.
            phone.Do("tap imgTopic");
            Assert.Equal("200x200", phone.Shown("imgTopic"));
            phone.Do("tap imgTopic");
            Assert.Equal("150x150", phone.Shown("imgTopic"));
        }

        [Fact]
        public void MockExamCountsAnswersAtSubmit()
        {
            Phone phone = new Phone().Do("tap HTTest");
            Assert.Equal(100, phone.Pivot.Items.Count);
            Assert.Equal("模拟考试\t\t1/100\t\t\t剩余时间：44分59秒", phone.Shown("PivotTest"));
            phone.Do("wait 10");
            Assert.EndsWith("44分49秒", phone.Shown("PivotTest"));
            phone.AnswerRight();
            phone.Do("swipe");
            Assert.Contains("2/100", phone.Shown("PivotTest"));
            phone.AnswerWrong();
            phone.Do("swipe");
            phone.AnswerRight();
            phone.Do("tap btnSubmit");
            Assert.Equal("确定提交本次模拟考试吗？", phone.Shown("txtblockMessage"));
            phone.Do("tap txtBlockExitOk");
            Assert.Equal("TestResultPage", phone.Page);
            // Only three questions are touched (right, wrong, right), so 2 are right and the other
            // 98, including the 97 never answered, count as wrong.
            Assert.Equal("2", phone.Shown("textBlockResult"));
            Assert.Equal("98", phone.Shown("textErroResult"));
        }

        [Fact]
        public void ResultShowsAndSavesThisExamsErrors()
        {
            Phone phone = new Phone();
            LoadData data = new LoadData();
            // Three chapter-1 entries are stored before the exam, yet the error page lists 99,
            // only this exam's wrong answers; question 1 was answered right, so the first wrong
            // one shown is number 2.
            data.SaveErrorTests(data.GetTestData("1", 3));
            phone.Do("tap HTTest");
            phone.AnswerRight();
            phone.Do("tap btnSubmit", "tap txtBlockExitOk", "tap btnShowError");
            Assert.Equal("ErrorTestPage", phone.Page);
            Assert.Equal(99, phone.Pivot.Items.Count);
            Assert.Equal("错误题目\t\t本次答错：99题号：2", phone.Shown("PivotTest"));
            // Back returns to the result page; saving there hides btnSaveError and leaves the
            // store holding the same IDs as App.ErrorTests, in the same order.
            phone.Do("back", "tap btnSaveError");
            Assert.Equal("保存成功！", phone.Shown("textBlockShowMess"));
            Assert.Null(phone.Shown("btnSaveError"));
            Assert.Equal(App.ErrorTests.Select(t => t.ID), data.LoadErrorTests().Select(t => t.ID));
            phone.Do("tap btnExit");
            Assert.Equal("MainPage", phone.Page);
        }

        [Fact]
        public void ErrorBookListsThenClears()
        {
            Phone phone = new Phone();
            LoadData data = new LoadData();
            var saved = data.GetTestData("2", 3);
            data.SaveErrorTests(saved);
            phone.Do("tap HTError");
            Assert.Equal("ErrorRecord", phone.Page);
            // Three chapter-2 questions are seeded; the header counts them and names the stored ID
            // of the selected one, and a swipe moves it to the second.
            Assert.Equal("错误记录\t\t共记错题：3\t\t题库题号：" + saved[0].ID, phone.Shown("PivotTest"));
            phone.Do("swipe");
            Assert.EndsWith("题库题号：" + saved[1].ID, phone.Shown("PivotTest"));
            phone.AnswerRight();
            Assert.Equal("恭喜！答对了亲^_^", phone.Shown("txtRightAnswer"));
            // The first ClearItem empties the store and says so; a second finds nothing and
            // answers with a different message.
            phone.Do("tap ClearItem");
            Assert.Equal("错题记录已清空^_^", phone.Shown("txtblockMessage"));
            phone.Do("tap txtBlockExitOk");
            Assert.Null(phone.Shown("txtblockMessage"));
            phone.Do("tap ClearItem");
            Assert.Equal("您已清空错题记录^_^", phone.Shown("txtblockMessage"));
            // The first Back closes the open message and the second leaves ErrorRecord.
            phone.Do("back", "back");
            Assert.Equal("MainPage", phone.Page);
            // Reopening the book after clearing gives the same empty-store message as a fresh app.
            phone.Do("tap HTError");
            Assert.Equal("还没有记录错误哦，先模拟考试一下吧^_^", phone.Shown("txtBlockMessage"));
        }

        [Fact]
        public void HelpAboutAndFeedback()
        {
            Phone phone = new Phone().Do("tap HTHelp");
            Assert.Equal("HelpPage", phone.Page);
            Assert.Equal("帮助", phone.Shown("HelpItem"));
            Assert.Equal(3, new[] { "textBlockhelp", "textBlockhelp_Copy", "textBlockhelp_Copy1" }.Count(n => !string.IsNullOrEmpty(phone.Shown(n))));
            phone.Do("back", "tap HTAbout");
            Assert.Equal("关于", phone.Shown("AboutItem"));
            Assert.Null(phone.Shown("HelpItem"));
            // The About page's hyperlink and the itemFanKui menu item both compose the same
            // feedback mail, so each leaves one "email to:" line in the output.
            phone.Do("tap hyperlinkButtonEmail", "tap itemFanKui");
            Assert.Equal(2, phone.Output.ToString().Split('\n').Count(l => l.Trim() == "email to: feedback@example.com"));
            phone.Do("tap itemBack");
            Assert.Equal("MainPage", phone.Page);
        }
    }
}
