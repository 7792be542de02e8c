/*
 * Declares the music back end as asynchronous operations. Each method returns nothing and hands
 * its result to the given callback: authentication yields a token, enumeration and search yield
 * collections, and the Get methods narrow results to one artist or album.
 */
using System;
using System.Net;
using Privavan.MP3.ViewModel;

namespace Privavan.MP3
{
    public interface IMusicService
    {

        void Authenticate(ICredentials credentials, Action<AuthenticationToken> callback);



        void EnumerateArtists(Action<ArtistCollection> callback);
        void EnumerateAlbums(Action<AlbumCollection> callback);
        void EnumerateTracks(Action<TrackCollection> callback);
        void EnumeratePlaylists(Action<PlaylistCollection> callback);




        void SearchArtists(Action<ArtistCollection> callback);
        void SearchAlbums(Action<AlbumCollection> callback);
        void SearchTracks(Action<TrackCollection> callback);
        void GetArtistAlbums(Artist artist, Action<AlbumCollection> callback);
        void GetAlbumTracks(Album album, Action<TrackCollection> callback);

    }
}
