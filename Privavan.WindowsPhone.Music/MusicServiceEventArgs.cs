/*
 * Carries a typed view model and a text message from a music service event to its handlers.
 */
using System;
using System.Windows;

namespace Privavan.WindowsPhone.Music
{
    public class MusicServiceEventArgs<T> : EventArgs
    {
        public T ViewModel { get; set; }
        public string Message { get; set; }
    }
}
