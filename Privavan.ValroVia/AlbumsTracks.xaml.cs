/*
 * Shows the albums of the artist handed over by the start page. On arrival it reads the Artist
 * back from the navigation query, titles the page with its name and asks the music service for its
 * albums, binding them when the callback returns. Choosing an album passes it on to the player
 * page the same way.
 */
namespace Privavan.ValroVia
{
    using Microsoft.Phone.Controls;
    using System.Windows;
    using System.Windows.Controls;
    using Privavan.WindowsPhone.Music;
    using Privavan.WindowsPhone.Music.ViewModel;
    using global::ValroVia.LockerPlayer;

    public partial class AlbumsTracks : PhoneApplicationPage
    {
        protected Artist SelectedArtist { get; private set; }

        public AlbumsTracks()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Restores the Artist that MainPage passed through NavigateWithViewModels; the next
            // line reads its name.
            this.SelectedArtist = this.NavigationContext.GetViewModelFromQueryParameters<Artist>();
            this.PageTitle.Text = this.SelectedArtist.ArtistName;
            MusicServiceFactory.Instance.GetArtistAlbums(this.SelectedArtist,
                (albums) =>
                {
                    this.listAlbums.DataContext = albums.Albums;
                    this.progressBar1.IsIndeterminate = false;
                });
        }

        private void NavigateToTracks()
        {
            var selectedAlbum = listAlbums.SelectedItem as Album;
            this.NavigationService.NavigateWithViewModels("/MediaPlayer.xaml", selectedAlbum);
        }

        /// <summary>
        /// Every selection change navigates straight to the player with the selected album.
        /// </summary>
        private void listAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigateToTracks();
        }
    }
}
