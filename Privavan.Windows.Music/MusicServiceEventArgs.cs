/*
 * Event data that carries a view model of type T and a message.
 */
using System;

namespace Privavan.Windows.Music
{
    public class MusicServiceEventArgs<T> : EventArgs
    {
        public T ViewModel { get; set; }
        public string Message { get; set; }
    }
}
