/*
 * Signs the user in: the button builds credentials from the two text boxes and passes them to the
 * music service's Authenticate. While the call runs, the progress bar spins and the button is
 * disabled; the callback stops the spinner and re-enables the button on both outcomes. On success,
 * credentials are stored only if the checkbox was ticked, the returned tokens are always kept, and
 * Saved is raised with the credentials. On failure the token's error message is shown.
 */
using Privavan.WindowsPhone.Music.ValroVia;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Privavan.WindowsPhone.Music;
using Privavan.WindowsPhone.Music.ViewModel;


namespace ValroVia.LockerPlayer.UserControls
{
    public partial class Credentials : UserControl
    {
        public event System.EventHandler<CredentialsEventArgs> Saved;

        public Credentials()
        {
            InitializeComponent();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var args = new CredentialsEventArgs();

            progressBar1.IsIndeterminate = true;
            saveBtn.IsEnabled = false;

            args.Creds = new ValroViaCredentials
            {
                Password = txtPassword.Text,
                UserName = txtUserName.Text
            };

            // The checkbox is read before the call, so the callback uses its state at the time of
            // the click.
            var save = saveCreds.IsChecked;
            var service = MusicServiceFactory.Instance;

            service.Authenticate(args.Creds, delegate(AuthenticationToken token)
            {
                progressBar1.IsIndeterminate = false;

                // Any status other than Failed counts as success.
                if (token.Status != AuthenticationStatus.Failed)
                {
                    if (save.HasValue && save.Value)
                    {
                        Privavan.WindowsPhone.Music.SettingsProvider.Settings.SaveLogonCredentials = save.Value;
                        Privavan.WindowsPhone.Music.SecurityProvider.SaveCredentials(args.Creds);
                        Privavan.WindowsPhone.Music.SettingsProvider.Save();
                    }

                    Privavan.WindowsPhone.Music.SecurityProvider.SetAuthenticationTokens(token);

                    saveBtn.IsEnabled = true;

                    if (Saved != null)
                        Saved(this, args);
                }
                else
                {
                    errorMessage.Visibility = Visibility.Visible;
                    errorMessage.Text = token.ErrorMessage;
                    saveBtn.IsEnabled = true;
                }
            });
        }
    }

    public class CredentialsEventArgs : System.EventArgs
    {
        public ValroViaCredentials Creds { get; set; }
    }
}
