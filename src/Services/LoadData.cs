/*
 * Reads exam questions from the bundled Data/test1.xml and keeps the user's wrong questions as
 * JSON in Error.json in isolated storage. Every question query loads the XML afresh, picks
 * textData elements by their random or num attribute, and maps each one to a new TestInfo with an
 * empty ErrorID. SaveErrorTests appends to what LoadErrorTests reads back, and DeleteError removes
 * the file, so the stored record only grows between deletions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using 驾照一考通.Models;
using System.IO;
using System.IO.IsolatedStorage;

namespace 驾照一考通.Services
{
    public class LoadData
    {

        public List<TestInfo> testInfo;

       /// <summary>
        /// 随机读取题目
       /// </summary>
       /// <param name="strNo"></param>
       /// <returns></returns>
        public IEnumerable<TestInfo> GetTestData(string strNo)
        {
            // The query below is deferred: elements are filtered and TestInfo objects built each
            // time the result is enumerated. Two enumerations therefore give two different sets of
            // objects, and changes made to one are not seen in the other. An element without a
            // random or id attribute throws during enumeration.
            XDocument xdoc = XDocument.Load("Data/test1.xml");
            IEnumerable<TestInfo> test = from c1 in xdoc.Descendants("textData")
                                         where c1.Attribute("random").Value == strNo
                                         select new TestInfo
                                         {
                                             ID = c1.Attribute("id").Value,
                                             RandomID = c1.Attribute("random").Value,
                                             RightAnswer = (string)c1.Element("right"),
                                             TestImg = (string)c1.Element("imgUri"),
                                             TxtA = (string)c1.Element("A"),
                                             TxtB = (string)c1.Element("B"),
                                             TxtC = (string)c1.Element("C"),
                                             TxtD = (string)c1.Element("D"),
                                             TopicText = (string)c1.Element("topic"),
                                             ErrorID = ""
                                         };

            return test;
        }

        /// <summary>
        /// 随机 读取一定数量的题目
        /// </summary>
        /// <param name="strNo"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public List<TestInfo> GetTestData(string strNo,int num)
        {
            XDocument xdoc = XDocument.Load("Data/test1.xml");
            IEnumerable<TestInfo> test = from c1 in xdoc.Descendants("textData")
                                         where c1.Attribute("random").Value == strNo
                                         select new TestInfo
                                         {
                                             ID = c1.Attribute("id").Value,
                                             RandomID = c1.Attribute("random").Value,
                                             RightAnswer = (string)c1.Element("right"),
                                             TestImg = (string)c1.Element("imgUri"),
                                             TxtA = (string)c1.Element("A"),
                                             TxtB = (string)c1.Element("B"),
                                             TxtC = (string)c1.Element("C"),
                                             TxtD = (string)c1.Element("D"),
                                             TopicText = (string)c1.Element("topic"),
                                             ErrorID = ""
                                         };

            List<TestInfo> lists = new List<TestInfo>();
            // Take stops after num matches. With num 20 and 35 matching elements, the list holds
            // the first 20 in document order; with fewer matches it holds them all; a num of zero
            // or less gives an empty list.
            foreach (TestInfo item in test.Take(num))
            {
                lists.Add(item);
            }
            return lists;
        }

        /// <summary>
        /// 加载综合题目
        /// </summary>
        /// <param name="strNo"></param>
        /// <returns></returns>
        public List<TestInfo> GetZHTestData(string strNo)
        {
            XDocument xdoc = XDocument.Load("Data/test1.xml");
            // Matches on the first character of the num attribute only, so strNo "3" matches num
            // "3" and "312" alike. An empty num attribute makes Substring throw.
            IEnumerable<TestInfo> test = from c1 in xdoc.Descendants("textData")
                                         where c1.Attribute("num").Value.Substring(0, 1) == strNo
                                         select new TestInfo
                                         {
                                             ID = c1.Attribute("id").Value,
                                             RandomID = c1.Attribute("random").Value,
                                             ZHNO = c1.Attribute("num").Value,
                                             RightAnswer = (string)c1.Element("right"),
                                             TestImg = (string)c1.Element("imgUri"),
                                             TxtA = (string)c1.Element("A"),
                                             TxtB = (string)c1.Element("B"),
                                             TxtC = (string)c1.Element("C"),
                                             TxtD = (string)c1.Element("D"),
                                             TopicText = (string)c1.Element("topic"),
                                             ErrorID = ""
                                         };

            // Copying into a list runs the query once, so the caller gets one stable set of
            // objects.
            List<TestInfo> lists = new List<TestInfo>();
            foreach (TestInfo item in test)
            {
                lists.Add(item);
            }
            return lists;
        }

        /// <summary>
        /// 存储错误数据
        /// </summary>
        /// <param name="tests"></param>
        public void SaveErrorTests(List<TestInfo> tests)
        {

            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // When the file exists, the new questions are added after the stored ones and the
                // whole list is rewritten. Nothing here removes duplicates, so saving the same
                // question twice stores it twice.
                if (userStore.FileExists("Error.json"))
                {
                    // LoadErrorTests opens and closes the file itself before the write below
                    // reopens it; the ?? covers a file whose JSON is null.
                    List<TestInfo> saved = LoadErrorTests() ?? new List<TestInfo>();
                    if (tests != null)
                    {
                        saved.AddRange(tests);
                    }
                    // FileMode.Create truncates the file, so the merged list replaces the old
                    // content rather than being written after it.
                    using (IsolatedStorageFileStream userStream = userStore.OpenFile("Error.json", FileMode.Create))
                    {
                        DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<TestInfo>));
                        ser.WriteObject(userStream, saved);
                    }
                    //避免close的错误
                    return;
                }


                // First save: the file is created holding just the given list.
                using (IsolatedStorageFileStream userStream = userStore.OpenFile("Error.json", FileMode.Create))
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<TestInfo>));
                    ser.WriteObject(userStream, tests);
                }

            }
        }

        /// <summary>
        /// 加载错误数据
        /// </summary>
        /// <returns></returns>
        public List<TestInfo> LoadErrorTests()
        {
            List<TestInfo> lists = new List<TestInfo>();
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file gives an empty list rather than null, so callers can read Count
                // directly, as MainPage does.
                if (userStore.FileExists("Error.json"))
                {
                    using (IsolatedStorageFileStream userStream = userStore.OpenFile("Error.json", FileMode.Open))
                    {
                        DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<TestInfo>));
                        lists = (List<TestInfo>)ser.ReadObject(userStream);
                    }
                }
                else
                {
                    lists = new List<TestInfo>();
                }
            }
            return lists;
            
           
        }

        /// <summary>
        /// 清除错题记录
        /// </summary>
        public int DeleteError()
        {
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Returns 1 when Error.json existed and was deleted, and 2 when there was nothing
                // to delete.
                if (userStore.FileExists("Error.json"))
                {
                    userStore.DeleteFile("Error.json");
                    return 1;
                }

                return 2;

            }
        }
    }
}
