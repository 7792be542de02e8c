/*
 * Implements the music service with fixed in-memory sample data, except Authenticate, which makes
 * a real login call through AuthenticationService. The enumerate and get methods build a new list
 * from a private factory and invoke the callback on the calling thread before returning. Each
 * ResultSummary.TotalResults equals the length of the list it is sent with. Ids are fresh GUIDs on
 * every call, so they differ between calls and never link albums, artists and tracks to each
 * other. The search methods, GetPlaylist and GetContinousDataStream throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music
{
    public class DebugMusicServiceProvider : IMusicService
    {
        /// <summary>
        /// Builds 25 artists that differ only in their new GUID ArtistId; every other field has the
        /// same fixed value.
        /// </summary>
        private List<Artist> CreateArtistList()
        {            
            List<Artist> artists = new List<Artist>();
            Enumerable.Range(0, 25).ToList().ForEach(x => artists.Add(new Artist
            {
                AlbumCount = 1, TrackCount = 10, ArtistId = Guid.NewGuid().ToString(), ArtistName = "Awesome", ArtistSize = "1000"
            }));

            return artists;
        }

        /// <summary>
        /// Builds five albums whose AlbumId and ArtistId are both new GUIDs, so no album points to
        /// an artist from CreateArtistList.
        /// </summary>
        private List<Album> CreateAlbumList()
        {            
            List<Album> albums = new List<Album>();
            Enumerable.Range(0, 5).ToList().ForEach(x => albums.Add(new Album
            {
                AlbumId = Guid.NewGuid().ToString(), 
                TrackCount ="10", AlbumTitle = "Awesome Album", HasArt = 0, AlbumSize = 323232232, ArtistId = Guid.NewGuid().ToString(), ArtistName = "Awesome"
            }));

            
            return albums;
        }

        /// <summary>
        /// Builds ten tracks for x from 0 to 9, e.g. TrackNumber "0" and TrackTitle "Track 0"; each
        /// track gets its own new AlbumId, so tracks share no album with each other or with
        /// CreateAlbumList.
        /// </summary>
        private List<Track> CreateTrackList()
        {            
            List<Track> tracks = new List<Track>();
            Enumerable.Range(0, 10).ToList().ForEach(x => tracks.Add(new Track
            {
                AlbumId = Guid.NewGuid().ToString(), TrackId = Guid.NewGuid().ToString(), TrackFileKey = Guid.NewGuid().ToString(), TrackNumber = x.ToString(), TrackFileName = "Track " + x, TrackTitle = "Track " + x, TrackFileSize = 432322, AlbumTitle = "Awesome Album"
            }));

            return tracks;
        }

        /// <summary>
        /// Only Title is set ("Playlist 0" to "Playlist 9"); every other Playlist field keeps its
        /// default value.
        /// </summary>
        private List<Playlist> CreatePlaylist()
        {

            List<Playlist> playlists = new List<Playlist>();
            Enumerable.Range(0, 10).ToList().ForEach(x => playlists.Add(new Playlist
            {
                Title = "Playlist " + x
            }));

            return playlists;
        }

        #region IMusicService Members

        public void Authenticate(ICredentials credentials, Action<AuthenticationToken> callback)
        {
            
            // Must come first: the initializer below reads UserName and Password back from
            // SecurityProvider.Credentials, and the ServiceParameters base constructor reads
            // SecurityProvider.Credentials.Domain.
            SecurityProvider.SetCredentials(credentials);

            AuthenticationService authService = new AuthenticationService();
            Uri uri = authService.CreateServiceEndpoint(AuthenticationOperations.login, new AuthenticationServiceParameters
            {
                UserName = SecurityProvider.Credentials.UserName,
                Password = SecurityProvider.Credentials.Password,
            });
            // Unlike the other members, the result comes back through InvokeAsynch;
            // AuthenticationService.DeserializeResult turns an empty response into a token with
            // Failed status.
            authService.InvokeAsynch<AuthenticationToken>(uri, callback);    

        }

        /// <summary>
        /// The count of 25 matches CreateArtistList.
        /// </summary>
        public void EnumerateArtists(Action<ArtistCollection> callback)
        {
            callback.Invoke(new ArtistCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 25, Type = "artist"
                }, Artists = CreateArtistList()
            });
        }

        public void EnumerateAlbums(Action<AlbumCollection> callback)
        {
            callback.Invoke(new AlbumCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 5, Type = "album"
                },
                Albums = CreateAlbumList()
            });
        }

        public void EnumerateTracks(Action<TrackCollection> callback)
        {
            callback.Invoke(new TrackCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 10, Type = "track"
                },
                Tracks = CreateTrackList()
            });
        }

        public void EnumeratePlaylists(Action<PlaylistCollection> callback)
        {
            callback.Invoke(new PlaylistCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 10, Type = "playlist"
                },
                Playlists = CreatePlaylist()
            });
        }

        /// <summary>
        /// Reuses the track factory and the "track" type, so videos look exactly like the ten
        /// tracks from EnumerateTracks.
        /// </summary>
        public void EnumerateVideos(Action<TrackCollection> callback)
        {
            callback.Invoke(new TrackCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 10, Type = "track"
                },
                Tracks = CreateTrackList()
            });
        }

        /// <summary>
        /// Like SearchAlbums, SearchTracks, GetPlaylist and GetContinousDataStream, this throws
        /// without invoking the callback, so callers must handle the exception.
        /// </summary>
        public void SearchArtists(string pattern, Action<SearchResults> callback)
        {
            throw new NotSupportedException();
        }

        public void SearchAlbums(string pattern, Action<SearchResults> callback)
        {
            throw new NotSupportedException();
        }

        public void SearchTracks(string pattern, Action<SearchResults> callback)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The artist argument is ignored; every call returns five new albums whose ArtistId does
        /// not match artist.ArtistId.
        /// </summary>
        public void GetArtistAlbums(Artist artist, Action<AlbumCollection> callback)
        {
            callback.Invoke(new AlbumCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 5, Type = "album"
                },
                Albums = CreateAlbumList()
            });
        }

        /// <summary>
        /// The album argument is ignored; the tracks' AlbumId values do not equal album.AlbumId.
        /// </summary>
        public void GetAlbumTracks(Album album, Action<TrackCollection> callback)
        {
            callback.Invoke(new TrackCollection
            {
                Summary = new ResultSummary
                {
                    TotalResults = 10, Type = "track"
                },
                Tracks = CreateTrackList()
            });
        }

        public void GetPlaylist(Playlist playlist, Action<TrackCollection> callback)
        {
            throw new NotSupportedException();
        }

        public void GetContinousDataStream(Track track, Action<byte[]> callback)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
