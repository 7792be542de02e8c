/*
 * Shows the albums of the artist that MainPage hands over. On arrival it reads the Artist back from
 * the navigation query, titles the page with its name and asks the music service for its albums.
 * Choosing an album passes it on to the player page the same way.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Privavan.WindowsPhone.Music;
using Privavan.WindowsPhone.Music.ViewModel;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class AlbumPage : PhoneApplicationPage
    {
        protected Artist SelectedArtist { get; private set; }

        public AlbumPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            SelectedArtist = NavigationContext.GetViewModelFromQueryParameters<Artist>();
            PageTitle.Text = SelectedArtist.ArtistName;
            MusicServiceFactory.Instance.GetArtistAlbums(SelectedArtist, (albums) =>
            {
                listAlbums.DataContext = albums.Albums;
                progressBar1.IsIndeterminate = false;
            });
        }

        private void listAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var album = listAlbums.SelectedItem as Album;
            this.NavigationService.NavigateWithViewModels("/Pages/MediaPlayer.xaml", album);
        }
    }
}
