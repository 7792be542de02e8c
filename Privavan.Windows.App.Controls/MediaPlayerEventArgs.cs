/*
 * Carries the track that MediaPlayer has just started loading, for TrackChanged handlers.
 */
using System;
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.App.Controls
{
    public class MediaPlayerEventArgs : EventArgs
    {
        public Track Track { get; set; }
    }
}
