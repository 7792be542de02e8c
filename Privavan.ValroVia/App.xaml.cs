/*
 * Starts the phone application: creates the root frame, shows it only after the first page has
 * navigated, and restores stored credentials when the app is reactivated. Navigation failures and
 * unhandled exceptions break into an attached debugger and are otherwise left alone.
 */
namespace Privavan.ValroVia
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Privavan.WindowsPhone.Music;

    public partial class App : Application
    {
        /// <summary>
        /// The root frame of the phone application; the manifest's first page is MainPage.xaml.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            // The handler is attached before InitializeComponent, so exceptions raised while the
            // XAML loads also reach it.
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
        }

        // After the app was tombstoned, the stored credentials and token that every service call
        // reads are restored.
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Restoring happens only when no credentials are in memory, so an activation that kept
            // its state leaves them untouched.
            if (SecurityProvider.Credentials == null)
                SecurityProvider.RestoreCredentials();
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

        /// <summary>
        /// Guards InitializePhoneApplication so a second call cannot replace RootFrame.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // The frame is created but not yet shown; RootVisual is set in
            // CompleteInitializePhoneApplication.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // The frame becomes the visual root only after its first navigation, so a page is
            // already loaded when it appears.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Unsubscribing makes this a one-time step; later navigations do not come back here.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
