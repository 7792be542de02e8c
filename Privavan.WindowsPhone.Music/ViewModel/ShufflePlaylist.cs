/*
 * Playlist whose PlaylistId is the member name of LockerPlaylistOperations.RANDOM_TRACKS, set in
 * the constructor, so it identifies the random-tracks playlist.
 */
using Privavan.WindowsPhone.Music.ValroVia;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    public class ShufflePlaylist : Playlist
    {
        public ShufflePlaylist()
        {
            this.PlaylistId = LockerPlaylistOperations.RANDOM_TRACKS.ToString(); 
        }

    }
}
