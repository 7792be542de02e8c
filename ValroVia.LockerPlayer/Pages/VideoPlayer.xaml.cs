/*
 * Plays one locker track as a video stream. Navigation supplies the track, and the Loaded handler
 * calls Play, which builds a server URL asking for H.264 and assigns it to the MediaElement; the
 * element starts on its own once the stream opens. MediaOpened sizes the seek bar and starts a 200
 * ms timer that copies the playback position into the seek bar and the elapsed label. Play, Pause
 * and Stop share isPaused and the timer, so Play either loads the stream again or resumes the
 * paused one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Windows.Navigation;
using Microsoft.Xna.Framework.Media; // to check for Zune music

using Privavan.WindowsPhone.Music;
using Privavan.WindowsPhone.Music.ViewModel;
using Privavan.WindowsPhone.Music.ValroVia;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class VideoPlayer : PhoneApplicationPage
    {
        #region Default Parameters
        /// <summary>
        /// Volume saved at the moment of muting so that unmuting can restore it.
        /// </summary>
        double currentVolume = 0;
        bool isMuted = false;
        DispatcherTimer timer = null;
        /// <summary>
        /// Set by Pause and cleared by the resume branch of Play; while it is true, Play resumes
        /// instead of requesting the stream from the server again.
        /// </summary>
        bool isPaused = false;
        /// <summary>
        /// Set in OnNavigatedTo and cleared on the first MediaOpened, so the Pause-then-Play step
        /// there runs once per visit.
        /// </summary>
        public bool IsFirstPlay { get; set; }
        protected Track SelectedTrack { get; set; }
        #endregion

        #region NavigationEvents
        private List<Track> _trackCollection;
        /// <summary>
        /// The getter creates the list on first read, so readers never get null; the setter calls
        /// Any on the value, so it must not be assigned null.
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
                if (_trackCollection.Any())
                {
                }
            }
        }
        /// <summary>
        /// Looks up the track by TrackId, makes the first match SelectedTrack and calls Play, which
        /// streams SelectedTrack. A track not in TrackCollection does nothing.
        /// </summary>
        public void PlayTrack(Track track)
        {
            for (int i = 0; i < TrackCollection.Count; i++)
            {
                if (TrackCollection[i].TrackId == track.TrackId)
                {
                    SelectedTrack = TrackCollection[i];
                    Play();
                    break;
                }
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            this.IsFirstPlay = true;
            // The track arrives serialized in the query string; Play, called from the Loaded
            // handler, reads SelectedTrack.
            SelectedTrack = NavigationContext.GetViewModelFromQueryParameters<Track>();
            nowPlaying.Text = SelectedTrack.TrackTitle;
        }
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
            // Stopping the timer and player ends the stream and the position updates when the page
            // is left; any exception is swallowed so navigation still goes ahead.
            try
            {
                timer.Stop();
                player.Stop();  
            }
            catch { }
        }
        #endregion

        public VideoPlayer()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(VideoPlayer_Loaded);
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += new EventHandler(timer_Tick);

            player.MediaEnded += new RoutedEventHandler(player_MediaEnded);
            player.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(player_MediaFailed);
            player.MediaOpened += new RoutedEventHandler(player_MediaOpened);
            player.BufferingProgressChanged += new RoutedEventHandler(player_BufferingProgressChanged);
            player.CurrentStateChanged += new RoutedEventHandler(player_CurrentStateChanged);
            player.DownloadProgressChanged += new RoutedEventHandler(player_DownloadProgressChanged);

            player.Volume = 1.0d;

            mute.Click += new RoutedEventHandler(mute_Click);
            // Hides play, next and previous until a track starts loading; pause and mute stay
            // visible.
            SetButtonState(false);
            
            buttonPanel.Visibility = Visibility.Visible;
        }
        void VideoPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            // Syncs the slider to the player's starting volume of 1.0 before playback begins.
            volume.Value = player.Volume;
            Play();

        }


        private void PlayFirstSong()
        {
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(delegate
            {
                // Position in seconds matches seekBar.Maximum, which MediaOpened sets to the total
                // seconds.
                var span = player.Position;
                seekBar.Value = player.Position.TotalSeconds;
                elapsedTxt.Text = FormatTime(span);
            });
        }

        private void SetButtonState(bool enabled)
        {
            play.Visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
            next.Visibility = play.Visibility;
            previous.Visibility = play.Visibility;
        }

        public void Play()
        {
            //Xna.Framework.MediaPlayer is used to stop Zune background media
            if (!Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
            {
                MessageBoxResult result = MessageBox.Show("Media is currently playing in the background.  Continuing will stop all background media.  Continue?",
                                                 "User Action Required", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }


            if (!isPaused)
            {
                LockerPlayerService service = new LockerPlayerService();
                // Builds the request URL for an H.264 stream of the selected file, naming it after
                // the track title with a .mpeg ending.
                Uri url = service.CreateServiceEndpoint(LockerStorageOperations.lockerPlay, new PlayerServiceParameters
                {
                    FileFormat = "h264",
                    Bitrate = Bitrate.BitRate96,
                    FileKey = SelectedTrack.TrackFileKey,
                    FileName = SelectedTrack.TrackTitle + ".mpeg"
                });
                // SetButtonState makes play visible along with next and previous, so play is
                // collapsed again just after, leaving pause as the transport action shown.
                SetButtonState(true);
                player.Stop();
                play.Visibility = Visibility.Collapsed;
                pause.Visibility = Visibility.Visible;
                SetProgressBar(true);
                status.Text = "Loading " + SelectedTrack.TrackTitle;
                // Assigning Source starts the download; with AutoPlay on in the page markup,
                // playback begins by itself once the media opens.
                player.Source = url;
            }
            else
            {
                // Resume path: the stream is already loaded, so the player continues from its
                // position and the timer restarts the position updates.
                isPaused = false;
                timer.Start();
                play.Visibility = Visibility.Collapsed;
                pause.Visibility = Visibility.Visible;
                status.Text = "Playing " + SelectedTrack.TrackTitle;
                player.Play();
            }
            
        }
        public void Stop()
        {
            timer.Stop();
            SetProgressBar(false);
            play.Visibility = Visibility.Visible;
            pause.Visibility = Visibility.Collapsed;
            player.Stop();
        }
        public void Pause()
        {
            SetProgressBar(false);
            timer.Stop();
            status.Text = "Paused " + SelectedTrack.TrackTitle;
            play.Visibility = Visibility.Visible;
            pause.Visibility = Visibility.Collapsed;
            // Marks the pause so that the next Play resumes this stream rather than requesting it
            // again.
            isPaused = true;
            player.Pause();
        }
        public void Next()
        {
            
        }
        public void Previous()
        {
           
        }

        public void Mute()
        {
            // handle mute
            if (isMuted)
            {
                player.Volume = currentVolume;
                isMuted = false;
            }
            else
            {
                currentVolume = player.Volume;
                isMuted = true;
                player.Volume = 0.0d;
            }
        }


        void player_BufferingStarted(object sender, RoutedEventArgs e)
        {
        }

        void mute_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Mute();
        }

        void player_BufferingProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        void player_MediaOpened(object sender, RoutedEventArgs e)
        {
            
            buttonPanel.Visibility = Visibility.Visible;
            // A stream's duration may be unknown; then the seek bar keeps its defaults and the
            // timer is not started here.
            if (player.NaturalDuration.HasTimeSpan)
            {
                TimeSpan ts = player.NaturalDuration.TimeSpan;
                seekBar.Maximum = ts.TotalSeconds;
                seekBar.SmallChange = 1.0d;
                // A tenth of the whole duration, at most 10 seconds: a 2:35 track gives 10, a 0:35
                // one 3.5.
                seekBar.LargeChange = Math.Min(10, ts.TotalSeconds / 10);
            }
         
            if (!IsFirstPlay)
            {
                status.Text = "Playing " + SelectedTrack.TrackTitle;
            }
            else
            {
                // On the first open only, Pause and then Play are issued before the status is set;
                // later opens just update the status.
                IsFirstPlay = false;
                player.Pause();
                player.Play();
                status.Text = "Playing " + SelectedTrack.TrackTitle;
            }
            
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

        void player_MediaEnded(object sender, RoutedEventArgs e)
        {
            Next();
        }

        void player_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            status.Text = e.ErrorException.Message;
        }

        public void SetProgressBar(bool state)
        {
            progress1.IsIndeterminate = state;
            progress1.IsEnabled = state;
        }

        /// <summary>
        /// Pads hours, minutes and seconds to two digits each, so 1 h 5 min 9 s gives 01:05:09.
        /// Only the Hours component is read, so whole days in the span are not shown.
        /// </summary>
        private string FormatTime(TimeSpan ts)
        {
            int hours = ts.Hours;
            int mins = ts.Minutes;
            int secs = ts.Seconds;
            StringBuilder time = new StringBuilder();
            time.Append(hours < 10 ? "0" + hours : hours.ToString());
            time.Append(":");
            time.Append(mins < 10 ? "0" + mins : mins.ToString());
            time.Append(":");
            time.Append(secs < 10 ? "0" + secs : secs.ToString());
            return time.ToString();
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
            Pause();
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            Next();
        }

        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Applies slider changes to the player at once; the ManipulationCompleted handler sets
            // the final value again when the drag ends.
            player.Volume = e.NewValue;
        }

        private void volume_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            player.Volume = volume.Value;            
        }
    }
}
