/*
 * Provides a menu control that lists two named page paths and raises an event with the path the
 * user picks. The list is built in the constructor and bound to the menu when the control loads.
 * Each selection raises OnNavigate with the item's Value, then clears the selection so the same
 * entry can be chosen again.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using Privavan.WindowsPhone.Music.ViewModel;

namespace ValroVia.LockerPlayer.UserControls
{
    public partial class AppMenu : UserControl
    {
        List<NameValuePair<String>> links;
        public event EventHandler<AppMenuEventArg> OnNavigate;

        public AppMenu()
        {
            InitializeComponent();

            links = new List<NameValuePair<String>>
            {
                { new NameValuePair<String>{ Name = "Application Settings", Value = "/Pages/SettingsManager.xaml"}},
                { new NameValuePair<String>{ Name = "About", Value = "/Pages/About.xaml"}}
            };

            Loaded += new System.Windows.RoutedEventHandler(AppMenu_Loaded);
        }

        private void AppMenu_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            menu.DataContext = links;
        }

        private void menu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Detached so that clearing the selection below does not re-enter this handler.
            menu.SelectionChanged -= menu_SelectionChanged;
            {
                var selectedItem = menu.SelectedItem as NameValuePair<String>;

                // Skipped when there are no subscribers or when the selection is not a
                // NameValuePair.
                if (OnNavigate != null && selectedItem != null)
                {
                    OnNavigate(this, new AppMenuEventArg { Destination = selectedItem.Value });
                }

                menu.SelectedIndex = -1;
            }
            menu.SelectionChanged += menu_SelectionChanged;
        }
    }

    public class AppMenuEventArg : EventArgs
    {
        public String Destination { get; set; }
    }
}
