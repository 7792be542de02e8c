using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Privavan.WindowsPhone.Music;

namespace ValroVia.LockerPlayer
{
    public partial class App : Application
    {
        /// <summary>
        /// The root frame of the phone application; the manifest's first page is MainPage.xaml.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
        }

        // The settings are loaded at launch, and again after the app was tombstoned.
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            SettingsProvider.Load();
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            if (SettingsProvider.Settings == null)
                SettingsProvider.Load();
            // Every service call reads the credentials and token, which tombstoning clears.
            if (SecurityProvider.Credentials == null)
                SecurityProvider.RestoreCredentials();
        }

        // The settings the pages changed are saved when the app is left.
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            SettingsProvider.Save();
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            SettingsProvider.Save();
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        #region Phone application initialization

        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
