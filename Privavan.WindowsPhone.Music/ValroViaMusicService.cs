/*
 * Implements the music operations over the ValroVia locker services. Each call creates a new data
 * service typed to its result, builds the endpoint from an operation and a parameter object, and
 * passes the caller's callback to InvokeAsynch. That method answers from the shared cache when a
 * result for the same URL was kept, and otherwise downloads it. Every listing call goes to
 * lockerData and differs only in service type, the key it filters by and whether MiniData is set
 * to false; the searches go to lockerSearch; login first stores the credentials with
 * SecurityProvider.
 */
using System;
using System.Net;
using System.Windows;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music
{
    public class ValroViaMusicService : IMusicService
    {
        #region Implementation of IMusicService

        /// <summary>
        /// Lists all artists; MiniData is set to false here, as for tracks, videos and the track
        /// search, but left unset for albums and playlists.
        /// </summary>
        public void EnumerateArtists(Action<ArtistCollection> callback)
        {
            var dataService = new LockerDataService<ArtistCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.artist, MiniData = false});
            // The type argument is inferred from the callback as ArtistCollection, which is also
            // the type a cached item for this URL is read back as.
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void EnumerateAlbums(Action<AlbumCollection> callback)
        {
            var dataService = new LockerDataService<AlbumCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.album });
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void EnumerateTracks(Action<TrackCollection> callback)
        {
            var dataService = new LockerDataService<TrackCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.track, MiniData = false});
            dataService.InvokeAsynch(serviceUri, callback);
        }

        /// <summary>
        /// Videos come back as a TrackCollection: same operation and parameters as the track
        /// listing, with only the service type changed to video.
        /// </summary>
        public void EnumerateVideos(Action<TrackCollection> callback)
        {
            var dataService = new LockerDataService<TrackCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.video, MiniData = false});
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void EnumeratePlaylists(Action<PlaylistCollection> callback)
        {
            var dataService = new LockerDataService<PlaylistCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.playlist});
            dataService.InvokeAsynch(serviceUri, callback);
        }

        /// <summary>
        /// SearchResults does not implement ICacheable, so the base download handler never caches
        /// it and each search with this pattern is fetched again.
        /// </summary>
        public void SearchArtists(string pattern, Action<SearchResults> callback)
        {
            var dataService = new LockerSearchDataService<SearchResults>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerSearch, new DataServiceSearchParameters() { SearchPattern = pattern, ServiceType = ServiceTypes.artist});
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void SearchAlbums(string pattern, Action<SearchResults> callback)
        {
            var dataService = new LockerSearchDataService<SearchResults>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerSearch, new DataServiceSearchParameters() { SearchPattern = pattern, ServiceType = ServiceTypes.album });
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void SearchTracks(string pattern, Action<SearchResults> callback)
        {
            var dataService = new LockerSearchDataService<SearchResults>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerSearch, new DataServiceSearchParameters() { SearchPattern = pattern, ServiceType = ServiceTypes.track, MiniData = false});
            dataService.InvokeAsynch(serviceUri, callback);
        }

        /// <summary>
        /// A null artist throws NullReferenceException before any request is made; its ArtistId
        /// narrows the album listing to that artist.
        /// </summary>
        public void GetArtistAlbums(Artist artist, Action<AlbumCollection> callback)
        {
            var dataService = new LockerDataService<AlbumCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.album, ArtistServiceKey = artist.ArtistId });
            dataService.InvokeAsynch(serviceUri, callback);
        }
        /// <summary>
        /// Same as the track listing, narrowed by the album's AlbumId; the album must not be null.
        /// </summary>
        public void GetAlbumTracks(Album album, Action<TrackCollection> callback)
        {
            var dataService = new LockerDataService<TrackCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.track, AlbumServiceKey = album.AlbumId });
            dataService.InvokeAsynch(serviceUri, callback);
        }

        /// <summary>
        /// The user name and password are read back from SecurityProvider.Credentials, not from the
        /// argument, so SetCredentials has to run before the parameters are built.
        /// </summary>
        public void Authenticate(ICredentials credentials, Action<AuthenticationToken> callback)
        {
            SecurityProvider.SetCredentials(credentials);
            var service = new AuthenticationService();
            var serviceUri = service.CreateServiceEndpoint(AuthenticationOperations.login,
                                                  new AuthenticationServiceParameters()
                                                  {
                                                      UserName = SecurityProvider.Credentials.UserName,
                                                      Password = SecurityProvider.Credentials.Password
                                                  });
            service.InvokeAsynch(serviceUri, callback);
        }

        


    
        /// <summary>
        /// A playlist's tracks are a lockerData track listing filtered by PlaylistId, so they share
        /// TrackCollection and its caching rule.
        /// </summary>
        public void GetPlaylist(Playlist playlist, Action<TrackCollection> callback)
        {
            var dataService = new LockerDataService<TrackCollection>();
            var serviceUri = dataService.CreateServiceEndpoint(LockerDataOperations.lockerData, new DataServiceParameters { ServiceType = ServiceTypes.track, PlaylistServiceKey = playlist.PlaylistId });
            dataService.InvokeAsynch(serviceUri, callback);
        }

        public void GetContinousDataStream(Track track, Action<byte[]> callback)
        {
        }
        #endregion
    }

    class BinaryFormatter
    {
    }
}
