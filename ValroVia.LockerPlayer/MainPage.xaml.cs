/*
 * Shows the user's music locker on a pivot and sends the user on to other pages when they pick an
 * artist, album, playlist or video. When the page loads with a network, it either shows the
 * credentials control (no saved credentials), authenticates with saved credentials and then loads
 * artists, or loads artists at once if already authenticated. LoadArtists attaches the pivot's
 * item-loading handler and the artist selection handler only after the artist list is bound. From
 * then on, albums, playlists and videos load lazily when their pivot item comes up. Every loader
 * turns the progress bar on before its service call and off in the callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;
using ValroVia.LockerPlayer.UserControls;
using Privavan.WindowsPhone.Music;
using System.Net.NetworkInformation;

namespace ValroVia.LockerPlayer
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // Service work waits for Loaded, and that handler can run again when the page is shown
            // again, so it detaches handlers before attaching them.
            Loaded += MainPage_Loaded;
            // Starts with the pivot shown and the credentials control collapsed.
            ToggleVisibility(true);
        }

        ShellTileUpdateService tileUpdateService = new ShellTileUpdateService();

        private void ToggleVisibility(Boolean visible)
        {
            pivotControl.Visibility = (visible) ? Visibility.Visible : Visibility.Collapsed;
            // The two controls are kept opposite: whenever the pivot is visible the credentials
            // control is collapsed, and the reverse.
            credControl.Visibility = pivotControl.Visibility == Visibility.Visible ? System.Windows.Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Filled at most once from SecurityProvider; the ?? in MainPage_Loaded keeps an already
        /// loaded value on later loads.
        /// </summary>
        ValroViaCredentials credentials;
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        void credControl_Saved(object sender, CredentialsEventArgs e)
        {
            // Runs after the credentials control is saved; this path calls LoadArtists directly,
            // with no call to Authenticate.
            ToggleProgressBar(true);
            LoadArtists();
            ToggleVisibility(true);
            // The lambda handed to CrossFade calls UpdateShellIcon, so the opt-in prompt follows
            // the switch to the pivot.
            credControl.CrossFade(pivotControl, OpacityAnimation.Normal, (o, args) => { UpdateShellIcon(); });
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            ToggleProgressBar(false);

            // Pivot item switches load nothing until LoadArtists finishes and attaches this
            // handler again in its callback.
            pivotControl.LoadingPivotItem -= Pivot_LoadingPivotItem;

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                credControl.Saved -= credControl_Saved;
                // Removing before adding leaves exactly one subscription however many times Loaded
                // fires.
                credControl.Saved += credControl_Saved;

                // Kept off until LoadArtists has bound the artist list.
                artistList.SelectionChanged -= artistList_SelectionChanged;

                if (!SecurityProvider.IsAuthenticated)
                {
                    // The cast throws if the stored credentials are of another type; a null result
                    // leaves the field null and leads to the credentials prompt.
                    credentials = credentials ?? (ValroViaCredentials)SecurityProvider.LoadCredentials();

                    if (credentials == null)
                    {
                        ToggleVisibility(false);
                        pivotControl.CrossFade(credControl, OpacityAnimation.Slow, (f, args) => { });
                    }
                    else
                    {
                        ToggleVisibility(true);
                        ToggleProgressBar(true);
                        // The progress bar stays on until the artists arrive, since Authenticate
                        // loads them in its callback.
                        Authenticate();
                    }
                }
                else
                {
                    ToggleVisibility(true);
                    ToggleProgressBar(true);
                    LoadArtists();
                }
            }
            else
            {
                // Without a network the pivot is shown but nothing is loaded and no handlers are
                // attached here.
                ToggleVisibility(true);
            }
        }

        private void UpdateShellIcon()
        {
            // The prompt appears only while push notifications are off and the dialog has not been
            // suppressed. Whatever the answer, SuppressEnablePNSDialog is set and saved, so it is
            // asked at most once. OK also turns the setting on and fetches album art for the tile.
            if (!SettingsProvider.Settings.EnablePNS && !SettingsProvider.Settings.SuppressEnablePNSDialog)
            {
                var result = MessageBox.Show(Settings.GetOptInMessage(), "User Action Required", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.Cancel)
                {
                    SettingsProvider.Settings.EnablePNS = false;
                }
                else if (result == MessageBoxResult.OK)
                {
                    SettingsProvider.Settings.EnablePNS = true;
                    tileUpdateService.GetLatestAlbumArt();
                }
                SettingsProvider.Settings.SuppressEnablePNSDialog = true;
                SettingsProvider.Save();
            }
        }

        private void Authenticate()
        {
            // The token is stored before LoadArtists runs, so the artist request is made after
            // authentication.
            MusicServiceFactory.Instance.Authenticate(credentials, (AuthenticationToken token) =>
            {
                SecurityProvider.SetAuthenticationTokens(token);
                UpdateShellIcon();
                LoadArtists();
            });
        }

        #region EventHandlers

        private void Pivot_LoadingPivotItem(object sender, PivotItemEventArgs e)
        {
            ToggleProgressBar(true);

            // Matches the pivot item's Name, so these strings must match the item names in the
            // page markup. Any other item only turns the progress bar off.
            switch (e.Item.Name)
            {
                case "albums":
                    LoadAlbums();
                    break;
                case "playlists":
                    LoadPlaylists();
                    break;
                case "videos":
                    LoadVideos();
                    break;

                default:
                    ToggleProgressBar(false);
                    break;
            }
        }

        private void LoadArtists()
        {
            // Both handlers are detached before the request so a repeated call does not stack
            // subscriptions; the callback attaches them again.
            pivotControl.LoadingPivotItem -= Pivot_LoadingPivotItem;
            artistList.SelectionChanged -= artistList_SelectionChanged;

            MusicServiceFactory.Instance.EnumerateArtists((list) =>
            {
                artistList.DataContext = list.Artists;

                pivotControl.LoadingPivotItem += Pivot_LoadingPivotItem;
                ToggleProgressBar(false);
                artistList.SelectionChanged += artistList_SelectionChanged;

                // Runs after binding, so an empty result shows an empty list and then the notice.
                ShowEmptyMessage("No Artists Found.", list.Artists);
            });
        }

        private void LoadAlbums()
        {
            MusicServiceFactory.Instance.EnumerateAlbums((list) =>
            {
                listAlbums.DataContext = list.Albums;
                ToggleProgressBar(false);
                ShowEmptyMessage("No Albums Found.", list.Albums);
            });
        }

        private void LoadPlaylists()
        {
            MusicServiceFactory.Instance.EnumeratePlaylists((list) =>
            {
                playlistList.DataContext = list.Playlists;
                ToggleProgressBar(false);
                ShowEmptyMessage("No Playlists Found.", list.Playlists);
            });

        }

        private void LoadVideos()
        {
            MusicServiceFactory.Instance.EnumerateVideos((list) =>
            {
                videoList.DataContext = list.Tracks;
                ToggleProgressBar(false);
                ShowEmptyMessage("No Videos Found.", list.Tracks);
            });
        }

        #endregion

        #region Navigation

        private void NavigateToTracks()
        {
            // The as cast gives null when the selection is not an Album, and that null is passed
            // on to the navigation.
            var album = listAlbums.SelectedItem as Album;
            this.NavigationService.NavigateWithViewModels("/Pages/MediaPlayer.xaml", album);
        }

        private void listAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigateToTracks();
        }

        private void artistList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var artist = artistList.SelectedItem as Artist;
            this.NavigationService.NavigateWithViewModels("/Pages/AlbumPage.xaml", artist);
        }

        private void playlistList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var playlist = playlistList.SelectedItem as Playlist;
            this.NavigationService.NavigateWithViewModels("/Pages/MediaPlayer.xaml", playlist);
        }

        #endregion

        private void ToggleProgressBar(Boolean visible)
        {
            // Goes through the Dispatcher because it is also called from service callbacks. The
            // change is queued, so it takes effect after the current UI work, in call order.
            Dispatcher.BeginInvoke(() => { statusProgress.IsIndeterminate = (visible); });
        }

        private void appMenu_OnNavigate(object sender, AppMenuEventArg e)
        {
            this.NavigationService.NavigateWithViewModels(e.Destination);
        }

        private void videoList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var video = videoList.SelectedItem as Track;
            this.NavigationService.NavigateWithViewModels("/Pages/VideoPlayer.xaml", video);
        }

        /// <summary>
        /// Shows a notice only when the list has no items; a non-empty list shows nothing.
        /// </summary>
        private void ShowEmptyMessage<T>(String message, List<T> items)
        {
            if (items.Empty())
            {
                MessageBox.Show(message, "Notification", MessageBoxButton.OK);
            }
        }
    }
}
