/*
 * Plays a list of Track objects in a MediaElement. The index into that list is the shared state
 * that every control path reads and moves. Next, Previous and PlayTrack move the index and then
 * call Play. Play either loads the current track's GetUrlFix URL and raises TrackChanged, or, when
 * paused, resumes without reloading. MediaOpened stops the loading spinner and starts a 200 ms
 * timer that copies the position into the seek bar. MediaEnded calls Next, so playback runs on
 * through the list and wraps back to the first track. Assigning TrackCollection resets the index
 * and enables the transport buttons only for a non-empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.App.Controls
{
    /// <summary>
    /// Plays a list of locker tracks through a MediaElement whose source is the track's
    /// <see cref="Track.GetUrlFix"/>: play, pause, next, previous, mute, volume, elapsed and total
    /// time. Raises <see cref="TrackChanged"/> whenever it starts a track.
    /// </summary>
    public partial class MediaPlayer : UserControl
    {
        /// <summary>
        /// Volume saved by Mute when it silences the player, and restored by the next Mute call.
        /// </summary>
        private double currentVolume;
        /// <summary>
        /// Ticks every 200 ms. It is started when media opens or playback resumes, and stopped on
        /// pause, on failure and on each new load.
        /// </summary>
        private DispatcherTimer timer;
        private bool isMuted = false;
        /// <summary>
        /// When true, Play resumes the loaded media at its position instead of reloading the
        /// current track's source.
        /// </summary>
        private bool isPaused = false;
        /// <summary>
        /// May hold -1 or an index past the end of the list; CurrentTrack maps such values to 0
        /// before they are used.
        /// </summary>
        private int _currentTrackIndex;
        private List<Track> _trackCollection;

        public event EventHandler<MediaPlayerEventArgs> TrackChanged;

        /// <summary>
        /// The buttons start disabled and the player starts at the slider's volume; only assigning
        /// TrackCollection enables the buttons.
        /// </summary>
        public MediaPlayer()
        {
            InitializeComponent();

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += new EventHandler(timer_Tick);

            player.MediaEnded += new RoutedEventHandler(player_MediaEnded);
            player.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(player_MediaFailed);
            player.MediaOpened += new RoutedEventHandler(player_MediaOpened);
            player.Volume = volume.Value;
            SetButtonState(false);
        }

        #region Properties

        /// <summary>
        /// The getter creates an empty list on first read, so CurrentTrack and PlayTrack never see
        /// null before a list is assigned. Assigning null throws at the Count check in the setter.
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
                _trackCollection = value;
                // before the new list's first track: Play and the end of a playing track start it
                _currentTrackIndex = -1;
                isPaused = false;
                SetButtonState(_trackCollection.Count > 0);
            }
        }

        /// <summary>
        /// Normalizes the index as a side effect. With three tracks and an index of -1 or 3, it
        /// sets the index to 0 and returns the first track. An empty list also sets 0 and returns
        /// null, which Play and Pause treat as nothing to do.
        /// </summary>
        public Track CurrentTrack
        {
            get
            {
                if (_currentTrackIndex < 0 || _currentTrackIndex >= TrackCollection.Count)
                {
                    _currentTrackIndex = 0;
                }
                return TrackCollection.Count > 0 ? TrackCollection[_currentTrackIndex] : null;
            }
        }

        #endregion

        /// <summary>
        /// Finds the first list entry with the same TrackId, and a track that is not in the list is
        /// ignored. The passed object is used only in the check; the list entry is what plays.
        /// </summary>
        public void PlayTrack(Track track)
        {
            for (int i = 0; i < TrackCollection.Count; i++)
            {
                if (TrackCollection[i].TrackId == track.TrackId)
                {
                    // TrackChanged selects the track that has just started; that selection must
                    // not start it a second time.
                    if (i == _currentTrackIndex && player.Source != null && player.Source.OriginalString == track.GetUrlFix() && !isPaused)
                        return;

                    _currentTrackIndex = i;
                    isPaused = false;
                    Play();
                    return;
                }
            }
        }

        /// <summary>
        /// When not paused, it stops playback and the timer, shows loading, sets Source and raises
        /// TrackChanged before calling Play, so handlers see the track while it loads. When paused,
        /// it keeps the loaded source and position and restarts the timer. Both paths swap the play
        /// and pause buttons and call player.Play.
        /// </summary>
        public void Play()
        {
            if (CurrentTrack == null)
                return;

            if (!isPaused)
            {
                player.Stop();
                timer.Stop();
                SetProgressBar(true);
                status.Text = "Loading " + CurrentTrack.TrackTitle;
                player.Source = new Uri(CurrentTrack.GetUrlFix());
                OnTrackChanged(CurrentTrack);
            }
            else
            {
                isPaused = false;
                timer.Start();
                status.Text = "Playing " + CurrentTrack.TrackTitle;
            }

            play.Visibility = Visibility.Collapsed;
            pause.Visibility = Visibility.Visible;
            player.Play();
        }

        /// <summary>
        /// Sets isPaused so the next Play resumes at the same position instead of reloading. It
        /// does nothing when there is no current track.
        /// </summary>
        public void Pause()
        {
            if (CurrentTrack == null)
                return;

            SetProgressBar(false);
            timer.Stop();
            status.Text = "Paused " + CurrentTrack.TrackTitle;
            play.Visibility = Visibility.Visible;
            pause.Visibility = Visibility.Collapsed;
            isPaused = true;
            player.Pause();
        }

        /// <summary>
        /// Wraps past the end: with three tracks, index 2 becomes 3 and then 0, and from -1 it goes
        /// to 0. With an empty list, Play finds no track and returns.
        /// </summary>
        public void Next()
        {
            _currentTrackIndex += 1;
            if (!(_currentTrackIndex < TrackCollection.Count))
                _currentTrackIndex = 0;

            isPaused = false;
            Play();
        }

        /// <summary>
        /// Stops at the first track instead of wrapping, so index 0 stays 0 and that track restarts
        /// from the beginning.
        /// </summary>
        public void Previous()
        {
            _currentTrackIndex -= 1;
            if (_currentTrackIndex < 0)
                _currentTrackIndex = 0;

            isPaused = false;
            Play();
        }

        /// <summary>
        /// Toggles between silence and the volume saved when muting, and relabels the button with
        /// the action it will do next.
        /// </summary>
        public void Mute()
        {
            if (isMuted)
            {
                player.Volume = currentVolume;
                isMuted = false;
                mute.Content = "Mute";
            }
            else
            {
                currentVolume = player.Volume;
                isMuted = true;
                player.Volume = 0;
                mute.Content = "Unmute";
            }
        }

        /// <summary>
        /// Passing true spins and enables the bar while a track loads; passing false stops it once
        /// media opens, fails or is paused.
        /// </summary>
        public void SetProgressBar(bool state)
        {
            progress1.IsIndeterminate = state;
            progress1.IsEnabled = state;
        }

        protected void OnTrackChanged(Track track)
        {
            if (TrackChanged != null)
                TrackChanged(this, new MediaPlayerEventArgs { Track = track });
        }

        private void SetButtonState(bool enabled)
        {
            previous.IsEnabled = next.IsEnabled = play.IsEnabled = enabled;
        }

        /// <summary>
        /// Shows hours, minutes and seconds with two digits each, so 75 seconds gives 00:01:15.
        /// Days are not shown, so 25 hours reads as 01:00:00.
        /// </summary>
        private static string FormatTime(TimeSpan ts)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        #region Player Events

        /// <summary>
        /// The seek bar value is in seconds, the same unit as the Maximum set when media opens.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            seekBar.Value = player.Position.TotalSeconds;
            elapsedTxt.Text = FormatTime(player.Position);
        }

        /// <summary>
        /// The duration is set only when the media reports one; otherwise the seek bar keeps its
        /// previous maximum and duration text.
        /// </summary>
        void player_MediaOpened(object sender, RoutedEventArgs e)
        {
            SetProgressBar(false);
            status.Text = "Playing " + CurrentTrack.TrackTitle;

            if (player.NaturalDuration.HasTimeSpan)
            {
                seekBar.Maximum = player.NaturalDuration.TimeSpan.TotalSeconds;
                durationTxt.Text = FormatTime(player.NaturalDuration.TimeSpan);
            }
            timer.Start();
        }

        /// <summary>
        /// Moves to the next track and wraps to the first after the last, so the list repeats.
        /// </summary>
        void player_MediaEnded(object sender, RoutedEventArgs e)
        {
            Next();
        }

        /// <summary>
        /// Shows the failure message and stops the timer; it does not move on to another track.
        /// </summary>
        void player_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            SetProgressBar(false);
            timer.Stop();
            status.Text = e.ErrorException.Message;
        }

        #endregion

        #region Button Events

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
            Pause();
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            Next();
        }

        private void mute_Click(object sender, RoutedEventArgs e)
        {
            Mute();
        }

        /// <summary>
        /// Follows the slider directly, whether muted or not, after checking that player is not
        /// null.
        /// </summary>
        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (player != null)
                player.Volume = e.NewValue;
        }

        #endregion
    }
}
