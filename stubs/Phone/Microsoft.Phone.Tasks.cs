// Stand-in for Microsoft.Phone.Tasks.EmailComposeTask: there is no e-mail composer here, so Show
// prints the address the app hands on.
using PhoneStub;

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }

        public void Show()
        {
            PhoneRuntime.Out.WriteLine("email to: " + To);
        }
    }
}
