/*
 * Sets up the phone application and holds two static question lists that pages share. MainPage
 * assigns RecordError from storage when the error record is opened, and TestPage assigns
 * ErrorTests when an exam ends; both are null until then. The root frame is created at startup but
 * only becomes the visible root after its first navigation. Navigation failures and unhandled
 * exceptions break into an attached debugger and otherwise pass through untouched.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using 驾照一考通.Models;
using System.Collections.Generic;

namespace 驾照一考通
{
    public partial class App : Application
    {
        /// <summary>
        /// 记录模拟考试错误
        /// </summary>
        public static List<TestInfo> RecordError { get; set; }

        /// <summary>
        /// 错题记录
        /// </summary>
        public static List<TestInfo> ErrorTests { get; set; }


        /// <summary>
        /// 提供对 Silverlight 电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>Silverlight 电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造 Application 对象。
        /// </summary>
        public App()
        {
            // 全局异常处理程序。
            UnhandledException += Application_UnhandledException;
            // The unhandled-exception handler is attached before this call, so failures raised
            // while the XAML loads already reach it.
            InitializeComponent();
            // Creates the frame now; it is shown only once the first page has navigated.
            InitializePhoneApplication();

            // 显示图形分析信息(如果处于调试模式下)。
            if (Debugger.IsAttached)
            {
                // Both settings apply only while a debugger is attached: the frame-rate counter is
                // shown, and the screen is kept from locking during idle debugging sessions.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }


        }

        // 应用程序启动(例如，从“开始”菜单启动)时执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            
        }

        // 应用程序激活(被置于前台)时执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
           
        }

        // 应用程序停用(发送到后台)时执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            
        }

        // 应用程序关闭(例如，用户点击“后退”)时执行的代码
        // 此代码在应用程序停用时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            
        }

        // 导航到失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            // Without a debugger this does nothing, so the failure is neither reported nor handled
            // here.
            if (Debugger.IsAttached)
            {
                //导航失败; 
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is left unset, so the exception keeps its default handling after the
            // break.
            if (Debugger.IsAttached)
            {
                //出现未处理的异常; 
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 不要向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // Guarded by phoneApplicationInitialized, so a second call cannot create a second
            // frame or attach the handlers twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual；这允许启动屏幕保持活动状态
            // 直到准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航失败
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // 不要向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // 将根视觉效果设置为允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 删除此处理程序，因为它不再是必需的
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

    }
}
