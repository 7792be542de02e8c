/*
 * Carries a settable Track as the payload for EventArgs-based events.
 */
using System;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.ValroVia
{
    public class MediaPlayerEventArgs : EventArgs
    {
        public Track Track { get; set; }
    }
}
