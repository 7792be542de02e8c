/*
 * Lets the user view and change three stored options through check boxes and clear the saved
 * login. Loaded copies the values from SettingsProvider into the boxes, save writes them back, and
 * reset calls SecurityProvider.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

using Privavan.WindowsPhone.Music;

namespace ValroVia.LockerPlayer.Pages {
    public partial class SettingsManager : PhoneApplicationPage {

        public SettingsManager() {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SettingsManager_Loaded);
        }

        void SettingsManager_Loaded(object sender, RoutedEventArgs e) {
            // If reading the settings throws, the exception is ignored and the boxes keep their
            // state from the markup.
            try {
                enablePNS.IsChecked = SettingsProvider.Settings.EnablePNS;
                suppressEnablePNSDialog.IsChecked = SettingsProvider.Settings.SuppressEnablePNSDialog;
                saveCreds.IsChecked = SettingsProvider.Settings.SaveLogonCredentials;
            }
            catch { }
        }

        private bool GetChecked(CheckBox box) {
            // An indeterminate (null) check state counts as false.
            if (box.IsChecked.HasValue)
                return box.IsChecked.Value;

            return false;
        }

        private void saveBtn_Click(object sender, RoutedEventArgs e) {
            // save options back to settings
            SettingsProvider.Settings.EnablePNS = GetChecked(enablePNS);
            SettingsProvider.Settings.SuppressEnablePNSDialog = GetChecked(suppressEnablePNSDialog);
            SettingsProvider.Settings.SaveLogonCredentials = GetChecked(saveCreds);
        }

        /// <summary>
        /// Only the credentials are cleared; the check boxes and the other settings are left as
        /// they are.
        /// </summary>
        private void resetBtn_Click(object sender, RoutedEventArgs e) {
            // reset credentials
            SecurityProvider.ClearCredentials();
        }
    }
}
