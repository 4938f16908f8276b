/*
 * Holds one driving-test question as settable strings plus an int score: identifiers, chapter
 * number, option texts, image path, correct answer and the user's answers. The practice pages
 * overwrite TextID with a running position when they build their lists. Their pivot titles show
 * either TextID or ZHNO.
 */
using System.Windows;

namespace 驾照一考通.Models
{
    public class TestInfo
    {
        /***********************编号信息*************************/
        /*1、1-7项目随机练习的编号，也可以作为各项目表示的数据库来源*/
        public string RandomID { get; set; }
        /*2、按照章节进行练习时的编号*/
        public string TextID { get; set; }
        /*3、当前题目在数据库中的ID*/
        public string ID { get; set; }
        /*4、章节编号*/
        public string ZHNO { get; set; }
        /************************竞赛安排*************************/
        /*5、每一题的分数*/
        public int Scours { get; set; }
        /*6、错误题目的编号*/
        public string ErrorID { get; set; }
        /***********************答案信息*************************/
        /*7、四个答案选项*/
        public string TxtA { get; set; }
        public string TxtB { get; set; }
        public string TxtC { get; set; }
        public string TxtD { get; set; }
        /*8、题目图片信息*/
        public string TestImg { get; set; }
        /*9、用户预存答案*/
        public string UserAnswerPre { get; set; }
        /*10、用户答案，需要保存在本地，错误时展示*/
        public string UserAnswer { get; set; }
        /*11、正确答案*/
        public string RightAnswer { get; set; }
        /*12、题干*/
        public string TopicText { get; set; }
    }

}
