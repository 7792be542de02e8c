/*
 * Collects a user name and password and asks the music service to authenticate them. On success it
 * stores the returned tokens, saves the credentials if the box was checked, and raises Saved. On
 * failure it shows the service's error text.
 */
namespace Privavan.ValroVia.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Privavan.WindowsPhone.Music;
    using Privavan.WindowsPhone.Music.ViewModel;
    using System.Xml.Schema;
    using System.Windows.Resources;

    public partial class Credentials : UserControl
    {
        /// <summary>
        /// Raised only after a successful authentication, carrying the credentials that were
        /// entered.
        /// </summary>
        public event EventHandler<CredentialsEventArgs> Saved;

        public Credentials()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var args = new CredentialsEventArgs();
            this.progressBar1.IsIndeterminate = true;
            // Stays disabled until the authentication callback runs, on both the success and
            // failure paths, so a second request can't start meanwhile.
            this.saveBtn.IsEnabled = false;
            var creds = new ValroViaCredentials { Password = txtPassword.Text, UserName = txtUserName.Text };
            args.Creds = creds;
            // Read before the call so the callback uses the checkbox state at click time; a null
            // IsChecked counts as not saving.
            var save = saveCreds.IsChecked;
            MusicServiceFactory.Instance.Authenticate(creds, (token) =>
            {
                this.progressBar1.IsIndeterminate = false;

                if (token.Status == AuthenticationStatus.Success)
                {
                    if (save.HasValue && save.Value)
                        SecurityProvider.SaveCredentials(args.Creds);
                    SecurityProvider.SetAuthenticationTokens(token);
                    this.saveBtn.IsEnabled = true;
                    if (null != Saved)
                        Saved(this, args);
                }
                else
                {
                    errorMessage.Visibility = System.Windows.Visibility.Visible;
                    errorMessage.Text = token.ErrorMessage;
                    this.saveBtn.IsEnabled = true;
                }
            });
        }
    }
}
