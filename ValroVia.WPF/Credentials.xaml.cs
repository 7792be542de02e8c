using System.Windows;
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.App
{
    /// <summary>
    /// Asks for the user's ValroVia user name and password.
    /// </summary>
    public partial class Credentials : Window
    {
        public Credentials()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The credentials entered, set when the dialog closes with OK.
        /// </summary>
        public ValroViaCredentials SelectedCredentials { get; private set; }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedCredentials = new ValroViaCredentials
            {
                UserName = txtUserName.Text,
                Password = txtPassword.Password
            };
            DialogResult = true;
        }
    }
}
