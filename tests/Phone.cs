/*
 * Tests run one at a time because every Phone resets the shared PhoneRuntime, sets the process's
 * working folder and empties the same wrong-answer store, so tests run in parallel would disturb
 * each other.
 */
using System.IO;
using System.Linq;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;
using 驾照一考通.Models;
using 驾照一考通.Services;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 驾照一考通.Tests
{
    // Starts the app as the host does, with the wrong-answer store emptied, and reads its screen.
    public class Phone
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Host Host;

        public Phone()
        {
            Host = new Host(Output);
            Host.Start();
            new LoadData().DeleteError();
        }

        public string Screen
        {
            get { return Host.Screen(); }
        }

        public string Page
        {
            get { return Host.Page.GetType().Name; }
        }

        public Pivot Pivot
        {
            get { return (Pivot)Host.Page.FindName("PivotTest"); }
        }

        public TestInfo Current
        {
            get { return (TestInfo)Pivot.SelectedItem; }
        }

        public Phone Do(params string[] commands)
        {
            foreach (string command in commands)
                Host.Execute(command);
            return this;
        }

        public void AnswerRight()
        {
            Do("tap rbtn" + Current.RightAnswer);
        }

        public void AnswerWrong()
        {
            Do("tap rbtn" + (Current.RightAnswer == "A" ? "B" : "A"));
        }

        // The value shown after "name: " on screen.
        public string Shown(string name)
        {
            // Screen lines are joined with Environment.NewLine, so a \r may be left to trim. An
            // element with a name but no text shows only its name, so Shown gives null for it,
            // just as for an element not on screen.
            return Screen.Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
        }
    }
}
