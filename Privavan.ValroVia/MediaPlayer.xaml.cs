/*
 * Plays a list of tracks, either one album's tracks or a shuffled playlist, by streaming each
 * track from a locker-play URI into the page's media element. The track list and
 * _currentTrackIndex form the shared state. Setting CurrentTrackIndex selects the matching list
 * item and repaints the album art; Play then builds the URI and sets the player's source.
 * MediaOpened starts the seek-bar timer, and MediaEnded moves on to the next track. Because
 * selecting a list item raises SelectionChanged, which itself plays a track, every code-driven
 * selection detaches that handler first and reattaches it afterwards. isPaused lets Play resume
 * the loaded track instead of reloading it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;
using Privavan.WindowsPhone.Music;
using ValroVia.LockerPlayer;

namespace Privavan.ValroVia
{
    public partial class MediaPlayer : PhoneApplicationPage
    {
        /// <summary>
        /// isMuted and currentVolume work as a pair. Mute saves the volume in currentVolume before
        /// zeroing it and puts it back on the next call.
        /// </summary>
        bool isMuted = false;
        /// <summary>
        /// Decides whether Play resumes the current media or loads the track again. Pause sets it;
        /// a list selection, Next, Previous and a resume clear it.
        /// </summary>
        bool isPaused = false;
        /// <summary>
        /// While this is set, timer_Tick leaves the seek bar alone. The volume slider's drag
        /// handlers set and clear it.
        /// </summary>
        bool isDragging = false;
        double currentVolume;
        /// <summary>
        /// Ticks every 200 ms once media has opened and copies the playback position in seconds to
        /// the seek bar.
        /// </summary>
        DispatcherTimer timer;

        public event EventHandler<MediaPlayerEventArgs> TrackChanged;
        public event EventHandler<MediaPlayerEventArgs> TrackPlaying;

        /// <summary>
        /// Set again on every navigation to the page. The first MediaOpened afterwards clears it
        /// and raises TrackPlaying.
        /// </summary>
        private bool _isFirstPlay;
        public bool IsFirstPlay
        {
            get { return _isFirstPlay; }
            set { _isFirstPlay = value; }
        }

        private int _currentTrackIndex;

        protected Track SelectedTrack
        {
            get { return listTracks.SelectedItem as Track; }
        }

        /// <summary>
        /// The setter stores the index and then selects CurrentTrack in the list and repaints the
        /// art. Callers detach listTracks_SelectionChanged around it so that selecting does not
        /// start playback a second time.
        /// </summary>
        public int CurrentTrackIndex
        {
            get
            {
                return _currentTrackIndex;
            }
            private set
            {
                _currentTrackIndex = value;
                SetCurrentTrack(CurrentTrack);
            }
        }

        public Track CurrentTrack
        {
            get
            {
                // Out-of-range indexes wrap to the first track. With 5 tracks and an index of 5,
                // the field becomes 0 and track 0 is returned; -1 gives the same result. With an
                // empty list, index 0 is also out of range and the indexer throws, so callers
                // check Any() first.
                if (CurrentTrackIndex >= 0 && CurrentTrackIndex < TrackCollection.Count)
                    return TrackCollection[CurrentTrackIndex];
                else
                {
                    _currentTrackIndex = 0;
                    return TrackCollection[CurrentTrackIndex];
                }
            }
        }

        private List<Track> _trackCollection;
        /// <summary>
        /// The getter creates an empty list on first read, so it never returns null.
        /// </summary>
        public List<Track> TrackCollection
        {
            get
            {
                if (_trackCollection == null)
                    _trackCollection = new List<Track>();

                return _trackCollection;
            }

            // An empty list is stored but neither bound nor reset. A null value throws in Any().
            set
            {
                _trackCollection = value;
                if (_trackCollection.Any())
                {
                    listTracks.DataContext = _trackCollection;
                    listTracks.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
                    // The field is set directly, so no selection or art change happens yet;
                    // PlayFirstSong does that afterwards.
                    _currentTrackIndex = 0;
                    listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
                }

            }
        }

        /// <summary>
        /// Raised from Play before the new source loads, with the track about to play.
        /// </summary>
        protected void OnTrackChanged(Track track)
        {
            if (TrackChanged != null)
            {
                TrackChanged(this, new MediaPlayerEventArgs { Track = track });
            }
        }

        /// <summary>
        /// Raised only from the first MediaOpened after a navigation.
        /// </summary>
        protected void OnTrackPlay(Track track)
        {
            if (TrackPlaying != null)
            {
                TrackPlaying(this, new MediaPlayerEventArgs { Track = track });
            }
        }

        /// <summary>
        /// Tracks are matched by TrackId, not by reference, and the first match wins. If the
        /// track's ID is not in the list, nothing happens.
        /// </summary>
        public void PlayTrack(Track track)
        {
            for (int index = 0; index < TrackCollection.Count; index++)
            {
                if (TrackCollection[index].TrackId == track.TrackId)
                {
                    CurrentTrackIndex = index;
                    Play();
                    return;
                }
            }
        }

        /// <summary>
        /// The transport buttons stay hidden until the first Play, and the timer runs only once
        /// media has opened.
        /// </summary>
        public MediaPlayer()
        {
            this.InitializeComponent();
            Loaded += new RoutedEventHandler(MediaPlayer_Loaded);

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += new EventHandler(timer_Tick);

            player.MediaEnded += new RoutedEventHandler(player_MediaEnded);
            player.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(player_MediaFailed);
            player.MediaOpened += new RoutedEventHandler(player_MediaOpened);
            player.BufferingProgressChanged += new RoutedEventHandler(player_BufferingProgressChanged);
            player.CurrentStateChanged += new RoutedEventHandler(player_CurrentStateChanged);
            player.DownloadProgressChanged += new RoutedEventHandler(player_DownloadProgressChanged);
            mute.Click += new RoutedEventHandler(mute_Click);
            listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);

            next.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(next_ManipulationCompleted);
            previous.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(previous_ManipulationCompleted);
            play.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(play_ManipulationCompleted);
            pause.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(pause_ManipulationCompleted);

            SetButtonState(false);
        }

        Album SelectedAlbum { get; set; }

        /// <summary>
        /// A query with no album leads to shuffle mode. An album sets the titles here, and
        /// MediaPlayer_Loaded uses the SelectedAlbum assigned here to fetch its tracks.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            IsFirstPlay = true;
            SelectedAlbum = NavigationContext.GetViewModelFromQueryParameters<Album>();
            if (SelectedAlbum == null)
            {
                // CASE: Null shuffle all songs
                ShuffleSongs();
            }
            else
            {
                ApplicationTitle.Text = SelectedAlbum.ArtistName;
                PageTitle.Text = SelectedAlbum.AlbumTitle;
            }
        }

        /// <summary>
        /// Selecting the item here raises SelectionChanged unless the caller has detached the
        /// handler.
        /// </summary>
        private void SetCurrentTrack(Track track)
        {
            listTracks.SelectedItem = track;
            SetDisplayBackground(track);
        }

        /// <summary>
        /// Without an album nothing is fetched here; shuffle mode has already started its own
        /// request in OnNavigatedTo.
        /// </summary>
        private void MediaPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            if (SelectedAlbum != null)
            {
                // CASE: We have an album to play
                MusicServiceFactory.Instance.GetAlbumTracks(SelectedAlbum, tracks =>
                 {
                     // CASE: Success, assign list of tracks and play the first one, if any
                     TrackCollection = tracks.Tracks;
                     if (TrackCollection.Any())
                         PlayFirstSong();
                     else
                         status.Text = "Found no songs.";
                 });
            }
        }

        private void player_DownloadProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        private void player_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
        }

        private void pause_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            Pause();
        }

        private void play_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            Play();
        }

        private void previous_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            Previous();
        }

        private void next_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            Next();
        }

        private void MediaPlayer_ActiveSongChanged(object sender, EventArgs e)
        {
        }

        private void MediaPlayer_MediaStateChanged(object sender, EventArgs e)
        {
        }

        private void play_Click(object sender, RoutedEventArgs e)
        {
            Play();
        }

        private void pause_Click(object sender, RoutedEventArgs e)
        {
            Pause();
        }

        private void previous_Click(object sender, RoutedEventArgs e)
        {
            Previous();
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            Next();
        }

        /// <summary>
        /// A selection that is cleared leaves SelectedTrack null and is ignored. A user's pick
        /// clears isPaused so Play loads the chosen track rather than resuming the old one.
        /// </summary>
        private void listTracks_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (SelectedTrack == null) return;

            isPaused = false;
            PlayTrack(SelectedTrack);
        }

        private void mute_Click(object sender, RoutedEventArgs e)
        {
            Mute();
        }

        /// <summary>
        /// Shows or hides play, next and previous together and leaves pause untouched.
        /// </summary>
        private void SetButtonState(bool enabled)
        {
            play.Visibility = enabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            next.Visibility = play.Visibility;
            previous.Visibility = play.Visibility;
        }

        /// <summary>
        /// The value is in seconds, the same unit that player_MediaOpened uses for the seek bar's
        /// Maximum.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (!isDragging)
            {
                seekBar.Value = player.Position.TotalSeconds;
            }
        }

        /// <summary>
        /// A fresh load uses the mp3 format at Bitrate96, the file key of the list's selected item
        /// and a file name made from the title; for example, "Intro" becomes "Intro.mp3". The
        /// player is stopped before its Source is replaced. When paused, Play only resumes and
        /// builds no URI.
        /// </summary>
        public void Play()
        {
            if (!isPaused)
            {
                LockerPlayerService service = new LockerPlayerService();

                var source = service.CreateServiceEndpoint(LockerStorageOperations.lockerPlay, new PlayerServiceParameters
                {
                    FileFormat = "mp3",
                    Bitrate = Bitrate.BitRate96,
                    FileKey = SelectedTrack.TrackFileKey,
                    FileName = CurrentTrack.TrackTitle + ".mp3"
                });

                SetButtonState(true);

                OnTrackChanged(CurrentTrack);

                player.Stop();
                play.Visibility = System.Windows.Visibility.Collapsed;
                pause.Visibility = System.Windows.Visibility.Visible;
                SetProgressBar(true);
                status.Text = "Loading " + CurrentTrack.ArtistName + " - " + CurrentTrack.TrackTitle;
                player.Source = source;
            }
            else
            {
                isPaused = false;
                play.Visibility = System.Windows.Visibility.Collapsed;
                pause.Visibility = System.Windows.Visibility.Visible;
                player.Play();
            }
        }

        /// <summary>
        /// Stop, unlike Pause, leaves isPaused unchanged, so a Play after Stop resumes only if the
        /// track was paused before.
        /// </summary>
        public void Stop()
        {
            SetProgressBar(false);
            play.Visibility = System.Windows.Visibility.Visible;
            pause.Visibility = System.Windows.Visibility.Collapsed;
            player.Stop();
        }

        public void Pause()
        {
            SetProgressBar(false);
            play.Visibility = System.Windows.Visibility.Visible;
            pause.Visibility = System.Windows.Visibility.Collapsed;
            // Marks the next Play as a resume of the loaded media.
            isPaused = true;
            player.Pause();
        }

        /// <summary>
        /// Past the last track the index wraps to 0 through CurrentTrack, so playback starts over
        /// at the first track.
        /// </summary>
        public void Next()
        {
            // the list's own handler would play the newly selected track as well
            listTracks.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            CurrentTrackIndex = CurrentTrackIndex + 1;
            listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            isPaused = false;
            Play();
        }

        /// <summary>
        /// At the first track, -1 wraps back to 0, so Previous restarts the first track rather than
        /// jumping to the last.
        /// </summary>
        public void Previous()
        {
            listTracks.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            CurrentTrackIndex = CurrentTrackIndex - 1;
            listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            isPaused = false;
            Play();
        }

        /// <summary>
        /// For example, a volume of 0.5 becomes 0 on the first call and goes back to 0.5 on the
        /// second.
        /// </summary>
        public void Mute()
        {
            if (isMuted)
            {
                player.Volume = currentVolume;
                isMuted = false;
            }
            else
            {
                currentVolume = player.Volume;
                isMuted = true;
                player.Volume = 0;
            }
        }

        private void volume_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            isDragging = true;
        }

        private void volume_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            isDragging = false;
        }

        /// <summary>
        /// This re-applies the selection and art for the selected track with the list handler
        /// detached, so no new load starts.
        /// </summary>
        private void player_BufferingStarted(object sender, RoutedEventArgs e)
        {
            listTracks.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            SetCurrentTrack(SelectedTrack);
            listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
        }

        private void mute_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Mute();
        }

        private void player_BufferingProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// player_MediaOpened sets the seek bar's range in seconds when the duration is known.
        /// </summary>
        private void player_MediaOpened(object sender, RoutedEventArgs e)
        {
            // the seek bar follows the position over the whole track
            if (player.NaturalDuration.HasTimeSpan)
                seekBar.Maximum = player.NaturalDuration.TimeSpan.TotalSeconds;
            timer.Start();
            // After the first play following a navigation, only the status changes. The first open
            // pauses and plays again and raises TrackPlaying once.
            if (!IsFirstPlay)
            {
                status.Text = "Playing " + CurrentTrack.ArtistName + " - " + CurrentTrack.TrackTitle;
            }
            else
            {
                IsFirstPlay = false;
                player.Pause();
                player.Play();
                status.Text = "Playing " + CurrentTrack.ArtistName + " - " + CurrentTrack.TrackTitle;
                OnTrackPlay(CurrentTrack);
            }
        }

        /// <summary>
        /// Going through Next means the list repeats after its last track.
        /// </summary>
        private void player_MediaEnded(object sender, RoutedEventArgs e)
        {
            Next();
        }

        /// <summary>
        /// A failure shows the exception message and does not advance to another track.
        /// </summary>
        private void player_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            status.Text = e.ErrorException.Message;
        }

        /// <summary>
        /// The same flag both animates and enables the progress bar.
        /// </summary>
        public void SetProgressBar(bool state)
        {
            progress1.IsIndeterminate = state;
            progress1.IsEnabled = state;
        }

        /// <summary>
        /// new Uri(url) accepts only an absolute URL and throws UriFormatException otherwise.
        /// </summary>
        private BitmapImage CreateBitmapImage(string url)
        {
            return new BitmapImage { UriSource = new Uri(url) };
        }

        /// <summary>
        /// CurrentTrack is index 0 after the TrackCollection setter. PlayTrack finds that track by
        /// ID and sets the index again, which selects it again, so the handler stays detached for
        /// both steps.
        /// </summary>
        private void PlayFirstSong()
        {
            listTracks.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
            SetCurrentTrack(CurrentTrack);
            PlayTrack(CurrentTrack);
            listTracks.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(listTracks_SelectionChanged);
        }

        /// <summary>
        /// The album art is loaded twice: once as a fill brush at 30% opacity behind the media
        /// pane, and once as the foreground albumArt image.
        /// </summary>
        private void SetDisplayBackground(Track track)
        {
            borderAlbumArt.Visibility = System.Windows.Visibility.Visible;

            ImageBrush brush = new ImageBrush();
            brush.ImageSource = AlbumArtResource.Load(new Album() { AlbumId = track.AlbumId }, AlbumArtSizeOptions.medium);
            brush.Opacity = 0.3;
            brush.Stretch = Stretch.Fill;

            mediaPane.Background = brush;

            albumArt.Source = AlbumArtResource.Load(new Album() { AlbumId = track.AlbumId }, AlbumArtSizeOptions.medium);
        }

        /// <summary>
        /// Without an album there is no fixed artist or album title, so the TrackChanged
        /// subscription updates both titles from each track as it starts.
        /// </summary>
        private void ShuffleSongs()
        {
            TrackChanged += new EventHandler<MediaPlayerEventArgs>(MediaPlayer_TrackChanged);

            status.Text = "Shuffling Songs....";
            var shuffleList = new ShufflePlaylist();

            MusicServiceFactory.Instance.GetPlaylist(shuffleList, (tracks) =>
            {
                var shuffledTracks = new List<Track>();
                // The tracks are copied into a new list, which then becomes TrackCollection.
                shuffledTracks.AddRange(tracks.Tracks);
                if (shuffledTracks.Any())
                {
                    TrackCollection = shuffledTracks;
                    PlayFirstSong();
                }
                else
                {
                    status.Text = "Found no songs.";
                    progress1.IsIndeterminate = false;
                    SetButtonState(false);
                }
            });
        }

        /// <summary>
        /// Shows the artist and album of the track about to play.
        /// </summary>
        private void MediaPlayer_TrackChanged(object sender, MediaPlayerEventArgs e)
        {
            ApplicationTitle.Text = e.Track.ArtistName;
            PageTitle.Text = e.Track.AlbumTitle;
        }
    }
}
