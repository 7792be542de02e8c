/*
 * Declares the music operations as asynchronous calls that hand their result to a callback instead
 * of returning it. In ValroViaMusicService each call builds a service URL and fetches it, and a
 * result kept in the shared cache reaches the callback before the call returns.
 */
using System;
using System.Net;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// The music service the phone apps call through <see cref="MusicServiceFactory"/>.
    /// </summary>
    public interface IMusicService
    {
        /// <summary>
        /// In ValroViaMusicService this first stores the credentials with SecurityProvider, then
        /// logs in with their user name and password.
        /// </summary>
        void Authenticate(ICredentials credentials, Action<AuthenticationToken> callback);
        void EnumerateArtists(Action<ArtistCollection> callback);
        void EnumerateAlbums(Action<AlbumCollection> callback);
        void EnumerateTracks(Action<TrackCollection> callback);
        void EnumeratePlaylists(Action<PlaylistCollection> callback);
        void EnumerateVideos(Action<TrackCollection> callback);
        void SearchArtists(string pattern, Action<SearchResults> callback);
        void SearchAlbums(string pattern, Action<SearchResults> callback);
        void SearchTracks(string pattern, Action<SearchResults> callback);
        void GetArtistAlbums(Artist artist, Action<AlbumCollection> callback);
        void GetAlbumTracks(Album album, Action<TrackCollection> callback);
        void GetPlaylist(Playlist playlist, Action<TrackCollection> callback);
    }
}
