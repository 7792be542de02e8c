/*
 * Drives the start page: on each load with a network available, it shows the credential form when
 * no credentials are stored, signs in with stored credentials, or, when already authenticated,
 * lists artists directly. Every path binds the artist list from the music service in a callback
 * and only then attaches the selection handler that opens the albums page for the chosen artist.
 * The credentials field keeps loaded credentials across loads. The tile service is asked for the
 * latest album art after each sign-in or credential save.
 */
namespace Privavan.ValroVia
{
    using Microsoft.Phone.Controls;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using Privavan.WindowsPhone.Music.ViewModel;
    using System.Net.NetworkInformation;
    using Privavan.WindowsPhone.Music;
    using global::ValroVia.LockerPlayer;

    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Filled lazily in MainPage_Loaded from SecurityProvider and handed to the service by
        /// Authenticate.
        /// </summary>
        private ValroViaCredentials credentials;
        private ShellTileUpdateService tileUpdateService = new ShellTileUpdateService();
        // Constructor
        public MainPage()
        {
            this.BackKeyPress += MainPage_BackKeyPress;
            InitializeComponent();
			this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }
        
		/// <summary>
		/// Runs when the credential form raises Saved; it swaps the form for the content panel and
		/// lists artists, showing shuffle unconditionally rather than by list size.
		/// </summary>
		void credControl_Saved(object sender,Privavan.ValroVia.UserControls.CredentialsEventArgs e)
		{
            this.UpdateShellIcon();
			this.credControl.Visibility = System.Windows.Visibility.Collapsed;
            this.ContentPanel.Visibility = System.Windows.Visibility.Visible;
            this.txtShuffle.Visibility = this.shuffle.Visibility= System.Windows.Visibility.Visible;
			MusicServiceFactory.Instance.EnumerateArtists(
				(artistList) =>
				{
					this.listArtists.DataContext = artistList.Artists;
                    this.progressBar1.IsIndeterminate = false;
                    // The handler is attached only after the list is bound, so selecting an artist
                    // navigates only once artists are shown.
                    this.listArtists.SelectionChanged += new SelectionChangedEventHandler(listArtists_SelectionChanged);
				});
		}
		void MainPage_BackKeyPress(object sender,CancelEventArgs e)
		{

		}
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
        }
        private void ToggleShuffleVisibility(bool visible)
        {
            this.shuffle.Visibility = this.txtShuffle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            if (!visible)
            {
                // The message is set only when hiding; showing shuffle leaves any earlier message
                // in place.
                this.statusMessage.Text = "No Artists Found.";
            }
        }
		void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // With no network the handler does nothing, so neither the form nor the artist list is
            // touched.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                this.credControl.Saved -= new EventHandler<UserControls.CredentialsEventArgs>(credControl_Saved);
                this.credControl.Saved += new EventHandler<UserControls.CredentialsEventArgs>(credControl_Saved);
                // Shuffle stays hidden until an artist list arrives and ToggleShuffleVisibility
                // decides.
                this.txtShuffle.Visibility = this.shuffle.Visibility = System.Windows.Visibility.Collapsed;
                // A new delegate for the same method and target compares equal, so this removes an
                // existing subscription before a branch attaches it again.
                this.listArtists.SelectionChanged -= new SelectionChangedEventHandler(listArtists_SelectionChanged);
                if (!SecurityProvider.IsAuthenticated)
                {
                    // The ?? keeps credentials from an earlier load; storage is read only while
                    // the field is still null, and the cast throws if the stored object is another
                    // type.
                    this.credentials = this.credentials ?? (ValroViaCredentials)SecurityProvider.LoadCredentials();
                    if (this.credentials == null)
                    {
                        this.credControl.Visibility = System.Windows.Visibility.Visible;
                        this.credControl.SetValue(Grid.RowSpanProperty, 2);
                        this.ContentPanel.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        this.credControl.Visibility = System.Windows.Visibility.Collapsed;
                        this.ContentPanel.Visibility = System.Windows.Visibility.Visible;
                        // Stored credentials exist, so sign-in happens without showing the form.
                        Authenticate();
                    }
                }
                else
				{					
					this.txtShuffle.Visibility = this.shuffle.Visibility = System.Windows.Visibility.Collapsed;
                        // Already authenticated: sign-in is skipped and artists are requested at
                        // once.
                        MusicServiceFactory.Instance.EnumerateArtists(
                            (artistList) =>
                            {
                                // Detaching before rebinding and reattaching after keeps repeated
                                // loads from stacking handlers and keeps the rebind from
                                // navigating.
                                this.listArtists.SelectionChanged -= new SelectionChangedEventHandler(listArtists_SelectionChanged);
                                this.listArtists.DataContext = artistList.Artists;
                                this.progressBar1.IsIndeterminate = false;
                                this.listArtists.SelectionChanged += new SelectionChangedEventHandler(listArtists_SelectionChanged);
                                // An empty list, for example, hides shuffle and shows "No Artists
                                // Found."
                                this.ToggleShuffleVisibility(!artistList.Artists.Empty());
                            });
                }
            }
        }

		/// <summary>
		/// The tokens are stored, the tile refreshed and artists requested only inside the success
		/// callback, so nothing follows if the service never calls back.
		/// </summary>
		private void Authenticate()
		{
			MusicServiceFactory.Instance.Authenticate(
						credentials,
						(token) =>
						{
							SecurityProvider.SetAuthenticationTokens(token);
							// Shuffle is shown right away and corrected by ToggleShuffleVisibility
							// once the artist count is known.
							this.txtShuffle.Visibility = this.shuffle.Visibility = System.Windows.Visibility.Visible;
                            UpdateShellIcon();
							MusicServiceFactory.Instance.EnumerateArtists(
								(artistList) =>
								{
									this.listArtists.DataContext = artistList.Artists;
                                    this.progressBar1.IsIndeterminate = false;
                                    this.listArtists.SelectionChanged += new SelectionChangedEventHandler(listArtists_SelectionChanged);
									this.ToggleShuffleVisibility(!artistList.Artists.Empty());
								});
						});
		}
        private void UpdateShellIcon()
		{
			tileUpdateService.GetLatestAlbumArt();
        }
		private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{

		}

		private void StackPanel_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
		{
		}

		private void listTracks_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{

		}

        /// <summary>
        /// The chosen artist travels to AlbumsTracks, which reads it back with
        /// GetViewModelFromQueryParameters.
        /// </summary>
        private void listArtists_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selectedArtist = listArtists.SelectedItem as Artist;
			this.NavigationService.NavigateWithViewModels("/AlbumsTracks.xaml", selectedArtist);
		}

		private void ApplicationBarIconButton_Click(object sender, EventArgs e)
		{
		}

		private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
		{

		}

		private void Image_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Unlike album selection, no view model is passed to the player here.
			this.NavigationService.NavigateWithViewModels("/MediaPlayer.xaml");
		}
	}
}
