/*
 * Asynchronous contract for a music library: each operation returns void and hands its result to a
 * callback, covering authentication, full listings, pattern searches, and drill-down from artist
 * to albums, album to tracks, or playlist to tracks.
 */
using System;
using System.Net;

namespace Privavan.Windows.Music
{
    public interface IMusicService
    {
        void Authenticate(ICredentials credentials, Action<ViewModel.AuthenticationToken> callback);
        void EnumerateArtists(Action<ViewModel.ArtistCollection> callback);
        void EnumerateAlbums(Action<ViewModel.AlbumCollection> callback);
        void EnumerateTracks(Action<ViewModel.TrackCollection> callback);
        void EnumeratePlaylists(Action<ViewModel.PlaylistCollection> callback);
        /// <summary>
        /// All three searches report through the same SearchResults type, whatever kind of item was
        /// searched.
        /// </summary>
        void SearchArtists(string pattern, Action<ViewModel.SearchResults> callback);
        void SearchAlbums(string pattern, Action<ViewModel.SearchResults> callback);
        void SearchTracks(string pattern, Action<ViewModel.SearchResults> callback);
        void GetArtistAlbums(ViewModel.Artist artist, Action<ViewModel.AlbumCollection> callback);
        void GetAlbumTracks(ViewModel.Album album, Action<ViewModel.TrackCollection> callback);
        void GetPlaylist(ViewModel.Playlist playlist, Action<ViewModel.TrackCollection> callback);
    }

}
