/*
 * Drives a music browser window. On load it uses stored credentials, or asks for new ones, then
 * authenticates with the music service and fills the artist list. Each list's selection feeds the
 * next request: an artist brings its albums, an album brings its tracks, and a track starts
 * playback. Track lists from an album or a shuffle playlist are copied into currentTrackList,
 * which serves as both the track list's data context and the player's collection. When the player
 * reports a track change, the window reselects that track and reloads the art and background.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Privavan.Windows.App;
using Privavan.Windows.App.Controls;
using Privavan.Windows.Music;
using Privavan.Windows.Music.ValroVia;
using Privavan.Windows.Music.ViewModel;

namespace ValroVia.WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handlers are attached only after InitializeComponent, because the named controls such as
        /// listArtists and mediaPlayer1 exist only after it runs.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            timer = new DispatcherTimer();
            // The timer is created and wired here, but this constructor does not start it.
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += new EventHandler(timer_Tick);

            Loaded += new RoutedEventHandler(MainWindow_Loaded);
            listArtists.SelectionChanged += new SelectionChangedEventHandler(listArtists_SelectionChanged);
            listAlbums.SelectionChanged += new SelectionChangedEventHandler(listAlbums_SelectionChanged);
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);
            // This lets the player drive the UI: its track changes select the track in listTracks
            // and refresh the art.
            mediaPlayer1.TrackChanged += new EventHandler<MediaPlayerEventArgs>(mediaPlayer1_TrackChanged);
            shuffleSongs.Click += new RoutedEventHandler(shuffleSongs_Click);
        }

        #region Events

        private void shuffleSongs_Click(object sender, RoutedEventArgs e)
        {
            // Clears the album, track, art and background views before the shuffled list replaces
            // them; the artist list keeps its contents.
            ResetSelections();
            this.mediaPlayer1.SetProgressBar(true);
            // The callback copies the results into a new list. The track list and the player then
            // share that collection until the next album or shuffle load replaces it.
            MusicServiceFactory.Instance.GetPlaylist(new ShufflePlaylist(), delegate(TrackCollection tracks)
            {
                currentTrackList = new List<Track>();
                currentTrackList.AddRange(tracks.Tracks);
                this.listTracks.DataContext = this.currentTrackList;
                this.Cursor = Cursors.Arrow;
                this.mediaPlayer1.TrackCollection = this.currentTrackList;
                this.borderAlbumArt.Visibility = Visibility.Visible;
                this.mediaPlayer1.SetProgressBar(false);
            });
        }

        void mediaPlayer1_TrackChanged(object sender, MediaPlayerEventArgs e)
        {
            SetCurrentTrack(e.Track);
            SetDisplayBackground(e.Track);
        }

        void timer_Tick(object sender, EventArgs e)
        {
        }
        #endregion

        #region Init
        /// <summary>
        /// Blanks everything below the artist list: the album and track lists, art, names and
        /// background. The artist list keeps its data and selection.
        /// </summary>
        private void ResetSelections()
        {
            this.listTracks.DataContext = null;
            this.albumArt.Source = null;
            this.borderAlbumArt.Visibility = Visibility.Hidden;
            this.listAlbums.DataContext = null;
            this.artistNameText.Text = "";
            this.albumNameText.Text = "";
            this.rightGrid.Background = null;
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A null result from the load sends the user to the credentials dialog.
            credentials = (ValroViaCredentials)SecurityProvider.LoadCredentials();

            if(credentials == null)
            {

                Privavan.Windows.App.Credentials dialog = new Privavan.Windows.App.Credentials();
                dialog.ShowInTaskbar = true;
                dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                // ShowDialog returns a nullable bool, and comparing it with true treats both false
                // and null as a cancel.
                if (dialog.ShowDialog() == true)
                {
                    credentials = dialog.SelectedCredentials;
                    // Accepted credentials are saved before authentication is attempted, so they
                    // are stored even if sign-in later fails.
                    SecurityProvider.SaveCredentials(credentials);
                }
                else
                {
                    // a cancelled dialog leaves nothing to sign in with
                    Close();
                    return;
                }
            }

            mediaPlayer1.SetProgressBar(true);
            this.Cursor = Cursors.Wait;

            // The calls are nested so that the token is stored before EnumerateArtists is issued.
            // The artist request therefore starts only after authentication has returned.
            MusicServiceFactory.Instance.Authenticate(credentials, delegate(AuthenticationToken token)
            {
                SecurityProvider.SetAuthenticationTokens(token);
                MusicServiceFactory.Instance.EnumerateArtists(delegate(ArtistCollection artists)
                {
                    this.listArtists.DataContext = artists.Artists;
                    this.Cursor = Cursors.Arrow;
                    mediaPlayer1.SetProgressBar(false);
                });
            });
        }
        #endregion

        /// <summary>
        /// These accessors return null when nothing is selected or the item is not of the expected
        /// type. The selection handlers rely on that null to return early.
        /// </summary>
        protected Track SelectedTrack
        {
            get { return this.listTracks.SelectedItem as Track; }
        }

        protected Album SelectedAlbum
        {
            get { return this.listAlbums.SelectedItem as Album; }
        }

        protected Artist SelectedArtist
        {
            get { return this.listArtists.SelectedItem as Artist; }
        }

        void listArtists_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Replacing or clearing a list's data can raise this with nothing selected. The early
            // return avoids a request with a null artist.
            if (SelectedArtist == null)
                return;

            mediaPlayer1.SetProgressBar(true);
            ResetSelections();

            var artist = this.listArtists.SelectedItem as Artist;
            MusicServiceFactory.Instance.GetArtistAlbums(artist, delegate(AlbumCollection albums)
            {
                this.listAlbums.DataContext = albums.Albums;
                this.Cursor = Cursors.Arrow;
                mediaPlayer1.SetProgressBar(false);
            });
        }

        private void SetTrackView(TrackCollection tracks)
        {

        }

        void listAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ResetSelections sets listAlbums.DataContext to null, which can raise this handler
            // with nothing selected.
            if (SelectedAlbum == null)
                return;
            
            var album = this.listAlbums.SelectedItem as Album;
            this.mediaPlayer1.SetProgressBar(true);
            // Only the track side is cleared here, unlike ResetSelections, so the album list and
            // its selection stay in place while tracks load.
            this.listTracks.DataContext = null;
            this.albumArt.Source = null;
            this.borderAlbumArt.Visibility = Visibility.Hidden;

            MusicServiceFactory.Instance.GetAlbumTracks(album, delegate(TrackCollection tracks)
            {
                currentTrackList = new List<Track>();
                currentTrackList.AddRange(tracks.Tracks);
                this.listTracks.DataContext = this.currentTrackList;
                this.Cursor = Cursors.Arrow;
                this.mediaPlayer1.TrackCollection = this.currentTrackList;
                this.borderAlbumArt.Visibility = Visibility.Visible;
                mediaPlayer1.SetProgressBar(false);
            });
        }

        void listTracks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedTrack == null)
                return;
            // The names come from the track itself, so they stay correct for shuffle lists whose
            // tracks span several albums.
            this.albumNameText.Text = SelectedTrack.AlbumTitle;
            this.artistNameText.Text = SelectedTrack.ArtistName;
            this.mediaPlayer1.PlayTrack(SelectedTrack);
        }

        private void SetCurrentTrack(Track track)
        {
            // If this changes the selection, listTracks_SelectionChanged runs and passes the track
            // to PlayTrack.
            listTracks.SelectedValue = track;
        }

        private void SetDisplayBackground(Track track)
        {
            // This is cleared first so the previous track's art is not left showing while the new
            // images load.
            albumArt.Source = null;

            var amazonCredentials = new Privavan.Windows.Amazon.AmazonCredentials();
            var artLocation = Privavan.Windows.Amazon.AlbumArtService.Locate(amazonCredentials, track.AlbumTitle, track.ArtistName);
            BitmapImage background;
            // The large URL is preferred for the background; without it, medium art is loaded by
            // album id. For example, an empty LargeUrl with a set SmallUrl gives a medium-art
            // background and the small image in albumArt.
            if (string.IsNullOrEmpty(artLocation.LargeUrl))
                background = AlbumArtResource.Load(new Album() { AlbumId = track.AlbumId }, AlbumArtSizeOptions.medium);
            else
                background = AlbumArtResource.Load(artLocation.LargeUrl);

            var brush = new ImageBrush(background);
            // An opacity of 0.2 keeps the art faint behind the grid's content. Fill stretches it
            // to the grid without keeping its aspect ratio.
            brush.Opacity = 0.2;
            brush.Stretch = Stretch.Fill;
            rightGrid.Background = brush;

            albumArt.Source = (!string.IsNullOrEmpty(artLocation.SmallUrl)) ?
                AlbumArtResource.Load(artLocation.SmallUrl) :
                AlbumArtResource.Load(new Album() { AlbumId = track.AlbumId }, AlbumArtSizeOptions.medium); 
        }

        private void searchButton_Click(object sender, RoutedEventArgs e)
        {
            var pattern = searchPattern.Text;
            // Empty text only shows a message and marks the click handled, without sending a
            // request.
            if(string.IsNullOrEmpty(pattern))
            {
                MessageBox.Show("Please enter a search pattern.");
                e.Handled = true;
            }
            else
            {

                mediaPlayer1.SetProgressBar(true);

                MusicServiceFactory.Instance.SearchArtists(pattern,
                   delegate(SearchResults results)
                   {
                       // Search results replace the artist list's data; the albums and tracks from
                       // an earlier selection are not cleared here.
                       this.listArtists.DataContext = results.ArtistList;
                       this.Cursor = Cursors.Arrow;
                       mediaPlayer1.SetProgressBar(false);
                   });
            }             
        }

        private void clearButton_Click(object sender, RoutedEventArgs e)
        {
            mediaPlayer1.SetProgressBar(true);

            // Reloads the full artist list from the service; the search box text stays as it is.
            MusicServiceFactory.Instance.EnumerateArtists(delegate(ArtistCollection artists)
            {
                this.listArtists.DataContext = artists.Artists;
                this.Cursor = Cursors.Arrow;
                mediaPlayer1.SetProgressBar(false);
            });
        }

        DispatcherTimer timer = null;
        /// <summary>
        /// Null until MainWindow_Loaded loads it or gets it from the dialog.
        /// </summary>
        ValroViaCredentials credentials;
        /// <summary>
        /// Each album or shuffle load sets this to a fresh list and hands it to both listTracks and
        /// mediaPlayer1. It stays null until the first such load.
        /// </summary>
        List<Track> currentTrackList;
    }
}
