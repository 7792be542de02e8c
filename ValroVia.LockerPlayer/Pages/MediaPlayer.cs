/*
 * Plays the tracks of an album or playlist, streaming each one into the page's media element from
 * a URI built by LockerPlayerService. OnNavigatedTo reads the selection, the Loaded handler
 * fetches its tracks and binds them to the list, and PlayFirstSong starts playback. Setting
 * CurrentTrackIndex also selects that row in the list, so code that changes the index detaches the
 * list's SelectionChanged handler first, or the handler would start the track again. Play either
 * loads a new source or, when isPaused is set, resumes. MediaOpened then sizes the seek bar and
 * starts the 200 ms timer that moves it, and MediaEnded advances to the next track.
 */
using Microsoft.Phone.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Windows.Threading;
using Privavan.WindowsPhone.Music.ViewModel;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music;
using System.Text;
using Microsoft.Phone.Shell;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class MediaPlayer : PhoneApplicationPage
    {
        /// <summary>
        /// Volume saved by Mute before it silences the player, so the next Mute call can restore
        /// it.
        /// </summary>
        private double currentVolume;
        private DispatcherTimer timer;
        /// <summary>
        /// Toggled by Mute; while true the player volume is 0 and currentVolume holds the level to
        /// return to.
        /// </summary>
        bool isMuted = false;
        /// <summary>
        /// Set by Pause and cleared by Next, Previous, a list selection and resuming in Play; it
        /// decides whether Play resumes the loaded stream or loads a new one.
        /// </summary>
        private bool isPaused = false;
        #region Events

        /// <summary>
        /// Raised by Play each time a new source is about to load, before the media opens.
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> TrackChanged;

        /// <summary>
        /// Raised only on the first MediaOpened after navigating to the page, while IsFirstPlay is
        /// still true.
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> TrackPlaying;
        #endregion
        /// <summary>
        /// Set to true in OnNavigatedTo and cleared by the first MediaOpened.
        /// </summary>
        public bool IsFirstPlay { get; set; }

        #region Properties
        /// <summary>
        /// Null when no row is selected; Play reads the file key from here, which matches
        /// CurrentTrack because setting the index selects the same row.
        /// </summary>
        protected Track SelectedTrack
        {
            get { return listTracks.SelectedItem as Track; }
        }

        private Album SelectedAlbum { get; set; }

        /// <summary>
        /// The setter also selects the track in the list and swaps the background. Clamping happens
        /// in CurrentTrack, so an out-of-range value reads back as 0: with 5 tracks, assigning 5
        /// makes the CurrentTrack call in the setter reset the field to 0.
        /// </summary>
        public int CurrentTrackIndex
        {
            get { return _currentTrackIndex; }
            private set
            {
                _currentTrackIndex = value;
                SetCurrentTrack(CurrentTrack);
            }
        }

        /// <summary>
        /// Returns the track at the index when it is in range, otherwise resets the field to 0 and
        /// returns the first track; index 0 itself takes the reset branch with the same result. An
        /// empty collection makes the lookup at 0 throw, so callers need at least one track.
        /// </summary>
        public Track CurrentTrack
        {
            get
            {
                if ((CurrentTrackIndex < TrackCollection.Count) && (CurrentTrackIndex > 0))
                {
                    return TrackCollection[CurrentTrackIndex];
                }
                _currentTrackIndex = 0;
                return TrackCollection[CurrentTrackIndex];
            }
        }

        private int _currentTrackIndex;
        private List<Track> _trackCollection;

        /// <summary>
        /// Creates an empty list on first read, so the getter never returns null.
        /// </summary>
        public List<Track> TrackCollection
        {
            get
            {
                if (_trackCollection == null)
                {
                    _trackCollection = new List<Track>();
                }
                return _trackCollection;
            }
            set
            {
                // A non-empty list is bound to the list box and playback restarts at index 0; an
                // empty list only replaces the field and leaves the binding and index as they
                // were. Assigning null makes Any throw.
                _trackCollection = value;

                if (_trackCollection.Any())
                {
                    listTracks.DataContext = _trackCollection;
                    // Removing before re-adding keeps the handler from being subscribed twice,
                    // since delegates to the same instance method compare equal.
                    listTracks.SelectionChanged -= new SelectionChangedEventHandler(listTracks_SelectionChanged);
                    _currentTrackIndex = 0;
                    listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);
                }
            }
        }

        #endregion

        public MediaPlayer()
        {
            InitializeComponent();
            // Track loading waits for Loaded, which reads the album or playlist stored by
            // OnNavigatedTo.
            this.Loaded += new RoutedEventHandler(MediaPlayer_Loaded);

            // Each tick copies the playback position into the seek bar and the elapsed-time text.
            timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(200)
            };

            timer.Tick += new EventHandler(timer_Tick);

            player.MediaEnded += new RoutedEventHandler(player_MediaEnded);
            player.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(player_MediaFailed);
            player.MediaOpened += new RoutedEventHandler(player_MediaOpened);
            player.BufferingProgressChanged += new RoutedEventHandler(player_BufferingProgressChanged);
            player.CurrentStateChanged += new RoutedEventHandler(player_CurrentStateChanged);
            player.DownloadProgressChanged += new RoutedEventHandler(player_DownloadProgressChanged);
            // Volume is on a 0 to 1 scale, so playback starts at full volume.
            player.Volume = 1;

            mute.Click += new RoutedEventHandler(mute_Click);
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);
            // Previous, next and play stay hidden until a track starts loading.
            SetButtonState(false);
        }


        /// <summary>
        /// Album takes precedence over playlist when both are present; with neither, no tracks are
        /// requested. Results arrive through the service callbacks, which either play the first
        /// track or show "Found no songs." and stop the progress bar.
        /// </summary>
        void MediaPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            if (SelectedAlbum != null)
            {
                MusicServiceFactory.Instance.GetAlbumTracks(SelectedAlbum, delegate(TrackCollection tracks) {
                    this.TrackCollection = tracks.Tracks;
                    if (this.TrackCollection.Any())
                    {
                        this.PlayFirstSong();
                    }
                    else
                    {
                        this.status.Text = "Found no songs.";
                        this.progress1.IsIndeterminate = false;
                        this.SetButtonState(false);
                    }
                });
            }
            else if (SelectedPlaylist != null)
            {
                MusicServiceFactory.Instance.GetPlaylist(SelectedPlaylist, delegate(TrackCollection tracks) {
                    // Copies the returned tracks into a fresh list and checks it again before
                    // assigning, so both empty cases show the same message.
                    List<Track> trackCollection = new List<Track>();
                    if (!tracks.Tracks.Empty())
                    {
                        trackCollection.AddRange(tracks.Tracks);

                        if (trackCollection.Any())
                        {
                            this.TrackCollection = trackCollection;
                            this.PlayFirstSong();
                        }
                        else
                        {
                            this.status.Text = "Found no songs.";
                            this.progress1.IsIndeterminate = false;
                            this.SetButtonState(false);
                        }
                    }
                    else
                    {
                        this.status.Text = "Found no songs.";
                        this.progress1.IsIndeterminate = false;
                        this.SetButtonState(false);
                    }
                });

            }

            // Runs whether or not a source was chosen, syncing the slider with the player's
            // starting volume.
            volume.Value = player.Volume;
        }

        /// <summary>
        /// Detaches the list handler because both SetCurrentTrack and PlayTrack's index assignment
        /// change the selection, which would otherwise call PlayTrack again.
        /// </summary>
        private void PlayFirstSong()
        {
            listTracks.SelectionChanged -= new SelectionChangedEventHandler(listTracks_SelectionChanged);
            SetCurrentTrack(CurrentTrack);
            PlayTrack(CurrentTrack);
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);
        }

        private void SetCurrentTrack(Track track)
        {
            listTracks.SelectedItem = track;
            SetDisplayBackground(track);
        }

        /// <summary>
        /// Uses the album art for the track's AlbumId at 30% opacity, stretched to fill the media
        /// pane.
        /// </summary>
        private void SetDisplayBackground(Track track)
        {
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = AlbumArtResource.Load(new Album { AlbumId = track.AlbumId }, AlbumArtSizeOptions.large);
            brush.Opacity = 0.3;
            brush.Stretch = Stretch.Fill;

            mediaPane.Background = brush;
        }

        protected void OnTrackChanged(Track track)
        {
            if (TrackChanged != null)
                TrackChanged(this, new MediaPlayerEventArgs() { Track = track });
        }

        protected void OnTrackPlay(Track track)
        {
            if (TrackPlaying != null)
                TrackPlaying(this, new MediaPlayerEventArgs() { Track = track });
        }

        /// <summary>
        /// Matches by TrackId rather than by reference, then moves the index there and plays; a
        /// track not in the collection is ignored.
        /// </summary>
        public void PlayTrack(Track track)
        {
            for (int i = 0; i < TrackCollection.Count; i++)
            {
                if (TrackCollection[i].TrackId == track.TrackId)
                {
                    CurrentTrackIndex = i;
                    Play();
                    return;
                }
            }
        }

        private void PlayPlaylist()
        {

        }

        private void playlistList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Clears isPaused so tapping a row always loads that track fresh instead of resuming the
        /// paused one.
        /// </summary>
        void listTracks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedTrack == null)
                return;
            else
            {
                isPaused = false;
                PlayTrack(SelectedTrack);
            }
        }

        /// <summary>
        /// The seek bar works in seconds, matching the maximum set in player_MediaOpened.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                TimeSpan ts = player.Position;
                seekBar.Value = player.Position.TotalSeconds;
                elapsedTxt.Text = FormatTime(ts);
            });
        }

        /// <summary>
        /// Only previous, next and play are toggled; pause visibility is handled by Play, Pause and
        /// Stop.
        /// </summary>
        private void SetButtonState(bool enabled)
        {
            previous.Visibility = next.Visibility = play.Visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// When GameHasControl is false, other audio is playing in the background and the user must
        /// confirm before it is stopped; Cancel leaves everything unchanged.
        /// </summary>
        public void Play()
        {
            if (!Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
            {
                var result = MessageBox.Show("Media is currently playing in the background.  Continuing will stop all background media.  Continue?", "User Action Required", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // Unless resuming, a new source is requested: the URI asks the locker service for a 96
            // bitrate mp3 of the selected track, named after its title.
            if (!isPaused)
            {
                LockerPlayerService service = new LockerPlayerService();
                Uri uri = service.CreateServiceEndpoint(LockerStorageOperations.lockerPlay, new PlayerServiceParameters {
                    FileFormat = "mp3",
                    Bitrate = Bitrate.BitRate96,
                    FileKey = SelectedTrack.TrackFileKey,
                    FileName = CurrentTrack.TrackTitle + ".mp3"
                });

                this.SetButtonState(true);
                this.OnTrackChanged(this.CurrentTrack);

                // Stopping first, then swapping play for pause and showing the progress bar,
                // covers the gap until MediaOpened replaces the Loading status.
                player.Stop();
                play.Visibility = Visibility.Collapsed;
                pause.Visibility = Visibility.Visible;

                this.SetProgressBar(true);
                status.Text = "Loading " + CurrentTrack.TrackTitle;
                player.Source = uri;
            }
            else
            {
                // Resuming reuses the loaded stream and restarts the timer that Pause stopped.
                isPaused = false;
                timer.Start();
                play.Visibility = Visibility.Collapsed;
                pause.Visibility = Visibility.Visible;
                status.Text = "Playing " + CurrentTrack.TrackTitle;
                player.Play();
            }
        }

        /// <summary>
        /// Unlike Pause, this leaves isPaused and the status text untouched.
        /// </summary>
        public void Stop()
        {
            timer.Stop();
            SetProgressBar(false);
            play.Visibility = Visibility.Visible;
            pause.Visibility = Visibility.Collapsed;
            player.Stop();
        }

        /// <summary>
        /// Sets isPaused so the next Play resumes this stream at its position instead of reloading
        /// it.
        /// </summary>
        public void Pause()
        {
            this.SetProgressBar(false);
            timer.Stop();
            status.Text = "Paused " + CurrentTrack.TrackTitle;
            play.Visibility = Visibility.Visible;
            pause.Visibility = Visibility.Collapsed;
            isPaused = true;
            player.Pause();
        }

        /// <summary>
        /// Moves one track forward and wraps after the last: with 5 tracks, index 4 becomes 5,
        /// CurrentTrack resets it to 0, and the check below then finds 0 in range. Clearing
        /// isPaused makes Play load the new track.
        /// </summary>
        public void Next()
        {
            // the list's own handler would play the newly selected track as well
            listTracks.SelectionChanged -= new SelectionChangedEventHandler(listTracks_SelectionChanged);
            CurrentTrackIndex += 1;

            if (!(CurrentTrackIndex < TrackCollection.Count))
                CurrentTrackIndex = 0;
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);

            isPaused = false;
            timer.Stop();
            Play();
        }

        /// <summary>
        /// Moves one track back without wrapping: index 2 becomes 1, while index 0 becomes -1, is
        /// reset to 0 by CurrentTrack and reassigned 0 by the check below, so the first track
        /// restarts.
        /// </summary>
        public void Previous()
        {
            listTracks.SelectionChanged -= new SelectionChangedEventHandler(listTracks_SelectionChanged);
            CurrentTrackIndex -= 1;

            if (!(CurrentTrackIndex > 0))
                CurrentTrackIndex = 0;
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);

            isPaused = false;
            timer.Stop();
            Play();
        }

        /// <summary>
        /// Muting saves the current volume before setting it to 0; unmuting restores the saved
        /// level.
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

        void player_BufferingStarted(object sender, RoutedEventArgs e)
        {
            listTracks.SelectionChanged -= new SelectionChangedEventHandler(listTracks_SelectionChanged);
            SetCurrentTrack(SelectedTrack);
            listTracks.SelectionChanged += new SelectionChangedEventHandler(listTracks_SelectionChanged);
        }

        void mute_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Mute();
        }

        void player_BufferingProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Disables user idle detection so the phone does not lock for inactivity during playback;
        /// pause_Click and OnNavigatingFrom turn it back on.
        /// </summary>
        void player_MediaOpened(object sender, RoutedEventArgs e)
        {
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            buttonPanel.Visibility = Visibility.Visible;

            if (player.NaturalDuration.HasTimeSpan)
            {
                TimeSpan ts = player.NaturalDuration.TimeSpan;
                seekBar.Maximum = ts.TotalSeconds;
                seekBar.SmallChange = 1;
                // Large steps are a tenth of the track, capped at 10 seconds: a 240 second track
                // gets 10 and a 50 second track gets 5.
                seekBar.LargeChange = Math.Min(10, ts.TotalSeconds / 10);
            }

            // Only the first open after navigation pauses and replays the element and raises
            // TrackPlaying; later tracks just update the status.
            if (!IsFirstPlay)
            {
                status.Text = "Playing " + CurrentTrack.TrackTitle;
            }
            else
            {
                IsFirstPlay = false;

                player.Pause();
                player.Play();
                status.Text = "Playing " + CurrentTrack.TrackTitle;
                OnTrackPlay(CurrentTrack);
            }

            // When the duration is unknown the timer stays stopped, so the seek bar and elapsed
            // text do not move.
            if (player.NaturalDuration.HasTimeSpan)
            {
                durationTxt.Text = FormatTime(player.NaturalDuration.TimeSpan);
                timer.Start();
            }
        }

        void mute_Click(object sender, RoutedEventArgs e)
        {
            Mute();
        }

        void player_DownloadProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        void player_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Auto-advances, returning to the first track after the last, so the list plays in a loop.
        /// </summary>
        void player_MediaEnded(object sender, RoutedEventArgs e)
        {
            Next();
        }

        /// <summary>
        /// Shows the exception message in the status line; playback does not advance.
        /// </summary>
        void player_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            status.Text = e.ErrorException.Message;
        }

        /// <summary>
        /// The same flag drives both the indeterminate animation and the enabled state.
        /// </summary>
        public void SetProgressBar(bool state)
        {
            progress1.IsIndeterminate = state;
            progress1.IsEnabled = state;
        }
        /// <summary>
        /// Formats as hh:mm:ss with each part zero-padded to two digits, e.g. 3725 seconds gives
        /// 01:02:05. Only the Hours component is used, so whole days are not shown.
        /// </summary>
        private string FormatTime(TimeSpan ts)
        {
            int hours = ts.Hours;
            int mins = ts.Minutes;
            int secs = ts.Seconds;

            StringBuilder sb = new StringBuilder();
            sb.Append(hours < 10 ? "0" + hours : hours.ToString());
            sb.Append(":");
            sb.Append(mins < 10 ? "0" + mins : mins.ToString());
            sb.Append(":");
            sb.Append(secs < 10 ? "0" + secs : secs.ToString());

            return sb.ToString();
        }

        private void previous_Click(object sender, RoutedEventArgs e)
        {
            Previous();
        }

        private void play_Click(object sender, RoutedEventArgs e)
        {
            Play();
        }

        private void pause_Click(object sender, RoutedEventArgs e)
        {
            // Restores idle detection so the phone can lock while paused.
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
            Pause();
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            Next();
        }

        /// <summary>
        /// Both slider handlers write the slider value straight into the player volume.
        /// </summary>
        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            player.Volume = e.NewValue;
        }

        private void volume_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            player.Volume = volume.Value;
        }


        /// <summary>
        /// Marks the next MediaOpened as the first play and reads the album and playlist from the
        /// query string; MediaPlayer_Loaded uses whichever is set.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            IsFirstPlay = true;

            SelectedAlbum = this.NavigationContext.GetViewModelFromQueryParameters<Album>();
            SelectedPlaylist = this.NavigationContext.GetViewModelFromQueryParameters<Playlist>();
        }

        private Playlist SelectedPlaylist { get; set; }



        /// <summary>
        /// Stops the timer and stream and restores idle detection; any exception is swallowed so
        /// leaving the page still goes ahead.
        /// </summary>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            try
            {
                timer.Stop();
                player.Stop();
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
            }
            catch { }
        }

    }

    /// <summary>
    /// Carries the track for TrackChanged and TrackPlaying.
    /// </summary>
    public class MediaPlayerEventArgs : EventArgs
    {
        public Track Track { get; set; }
    }
}
