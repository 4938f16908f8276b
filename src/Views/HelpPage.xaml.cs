/*
 * Code-behind for a phone page whose pivot opens on either the help or the about item, chosen by
 * the navigation query, with handlers that go back or open the system email composer for feedback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks; 

namespace 驾照一考通.Views
{
    public partial class HelpPage : PhoneApplicationPage
    {
        public HelpPage()
        {
            InitializeComponent();
        }

        //跳转到支持页时pivot的显示内容由传送过来的id决定
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Indexing QueryString throws if the navigation URI has no id, so callers must pass
            // one; any value other than "help" selects the about item.
            string id = this.NavigationContext.QueryString["id"];
            if (id == "help")
                this.pivot1.SelectedItem = this.HelpItem;
            else
                this.pivot1.SelectedItem = this.AboutItem;
        }


        private void hyperlinkButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            emailComposeTask.To = "feedback@example.com";//有问题或建议，可发邮件到人家的信箱 
            // Show only opens the composer with the recipient filled in; the user still writes and
            // sends the message.
            emailComposeTask.Show();
        }

        private void itemBack_Click(object sender, EventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void itemFanKui_Click(object sender, EventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            emailComposeTask.To = "feedback@example.com";//有问题或建议，可发邮件到人家的信箱 
            emailComposeTask.Show();
        }
    }
}
