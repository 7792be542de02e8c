/*
 * Implements each music-service call as one request through the ValroVia data services. Each
 * method builds a parameters object naming the kind of record and any owning key, creates a fresh
 * service of the matching type, turns operation and parameters into a URL, and passes that URL and
 * the caller's callback to InvokeAsynch. Library listings and key lookups go to LockerDataService
 * with lockerData, searches go to LockerSearchDataService with lockerSearch, and login goes to
 * AuthenticationService. No state is kept between calls. Because results are cached by URL,
 * repeating a call with the same arguments can be answered from the cache without a request, and
 * the callback may then run before the method returns.
 */
using System;
using System.Windows;
using System.Net;
using Newtonsoft.Json;

namespace Privavan.Windows.Music
{
    public class ValroViaMusicService : IMusicService
    {
        #region Data Services

        /// <summary>
        /// Only the service type is set, so the request asks for every artist in the locker with no
        /// narrowing key.
        /// </summary>
        public void EnumerateArtists(Action<ViewModel.ArtistCollection> callback)
        {
            // Create the parameters
            ValroVia.DataServiceParameters parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.artist;

            ValroVia.LockerDataService<ViewModel.ArtistCollection> service = new ValroVia.LockerDataService<ViewModel.ArtistCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.ArtistCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// Same request shape as EnumerateArtists with album as the type; GetArtistAlbums adds an
        /// artist key to the same type.
        /// </summary>
        public void EnumerateAlbums(Action<ViewModel.AlbumCollection> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.album;

            ValroVia.LockerDataService<ViewModel.AlbumCollection> service = new ValroVia.LockerDataService<ViewModel.AlbumCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.AlbumCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// Lists every track. GetAlbumTracks and GetPlaylist reach the same track type, narrowed by
        /// an album or playlist key.
        /// </summary>
        public void EnumerateTracks(Action<ViewModel.TrackCollection> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.track;

            ValroVia.LockerDataService<ViewModel.TrackCollection> service = new ValroVia.LockerDataService<ViewModel.TrackCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.TrackCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// Lists the playlists themselves, while their tracks come from GetPlaylist. A
        /// PlaylistCollection is cached only when it reports results.
        /// </summary>
        public void EnumeratePlaylists(Action<ViewModel.PlaylistCollection> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.playlist;

            ValroVia.LockerDataService<ViewModel.PlaylistCollection> service = new ValroVia.LockerDataService<ViewModel.PlaylistCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.PlaylistCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// The pattern goes into the URL through the search service's parameter handling. Results
        /// come back as SearchResults for all three search types.
        /// </summary>
        public void SearchArtists(string pattern, Action<ViewModel.SearchResults> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceSearchParameters();
            parameters.SearchPattern = pattern;
            parameters.ServiceType = ValroVia.ServiceTypes.artist;

            ValroVia.LockerSearchDataService<ViewModel.SearchResults> service = new ValroVia.LockerSearchDataService<ViewModel.SearchResults>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerSearch, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.SearchResults>(serviceUrl, callback);

        }

        /// <summary>
        /// Differs from SearchArtists only in the service type, album.
        /// </summary>
        public void SearchAlbums(string pattern, Action<ViewModel.SearchResults> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceSearchParameters();
            parameters.SearchPattern = pattern;
            parameters.ServiceType = ValroVia.ServiceTypes.album;

            ValroVia.LockerSearchDataService<ViewModel.SearchResults> service = new ValroVia.LockerSearchDataService<ViewModel.SearchResults>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerSearch, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.SearchResults>(serviceUrl, callback);

        }

        /// <summary>
        /// Differs from SearchArtists only in the service type, track.
        /// </summary>
        public void SearchTracks(string pattern, Action<ViewModel.SearchResults> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceSearchParameters();
            parameters.SearchPattern = pattern;
            parameters.ServiceType = ValroVia.ServiceTypes.track;

            ValroVia.LockerSearchDataService<ViewModel.SearchResults> service = new ValroVia.LockerSearchDataService<ViewModel.SearchResults>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerSearch, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.SearchResults>(serviceUrl, callback);

        }

        /// <summary>
        /// artist must not be null, because its ArtistId is read directly. The key makes this URL,
        /// and so its cache entry, distinct from the one EnumerateAlbums uses.
        /// </summary>
        public void GetArtistAlbums(ViewModel.Artist artist, Action<ViewModel.AlbumCollection> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.album;
            parameters.ArtistServiceKey = artist.ArtistId;

            ValroVia.LockerDataService<ViewModel.AlbumCollection> service = new ValroVia.LockerDataService<ViewModel.AlbumCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.AlbumCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// album must not be null. Tracks are narrowed by AlbumServiceKey, which gives each album
        /// its own URL and cache entry.
        /// </summary>
        public void GetAlbumTracks(ViewModel.Album album, Action<ViewModel.TrackCollection> callback)
        {
            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.track;
            parameters.AlbumServiceKey = album.AlbumId;

            ValroVia.LockerDataService<ViewModel.TrackCollection> service = new ValroVia.LockerDataService<ViewModel.TrackCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.TrackCollection>(serviceUrl, callback);

        }

        /// <summary>
        /// Stores the credentials first and then reads the user name and password back from
        /// SecurityProvider.Credentials, so the URL carries what the provider holds; reading before
        /// storing would pick up the earlier credentials. Credentials.Button_Click passes the
        /// resulting token to SecurityProvider.SetAuthenticationTokens on success.
        /// </summary>
        public void Authenticate(ICredentials credentials, Action<ViewModel.AuthenticationToken> callback)
        {
            // Set the credentials
            SecurityProvider.SetCredentials(credentials);

            // Return the authentication
            ValroVia.AuthenticationService service = new ValroVia.AuthenticationService();

            // Construct the parameters
            var parameters = new ValroVia.AuthenticationServiceParameters();
            parameters.UserName = Privavan.Windows.Music.SecurityProvider.Credentials.UserName;
            parameters.Password = Privavan.Windows.Music.SecurityProvider.Credentials.Password;

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.AuthenticationOperations.login, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.AuthenticationToken>(serviceUrl, callback);

        }

        #endregion

        #region Storage

        /// <summary>
        /// Returns a playlist's contents as a TrackCollection, using the track type narrowed by
        /// PlaylistServiceKey.
        /// </summary>
        public void GetPlaylist(ViewModel.Playlist playlist, Action<ViewModel.TrackCollection> callback)
        {

            // Create the parameters
            var parameters = new ValroVia.DataServiceParameters();
            parameters.ServiceType = ValroVia.ServiceTypes.track;
            parameters.PlaylistServiceKey = playlist.PlaylistId;

            ValroVia.LockerDataService<ViewModel.TrackCollection> service = new ValroVia.LockerDataService<ViewModel.TrackCollection>();

            // Construct the URL
            Uri serviceUrl = service.CreateServiceEndpoint(ValroVia.LockerDataOperations.lockerData, parameters);

            // Invoke the web service
            service.InvokeAsynch<ViewModel.TrackCollection>(serviceUrl, callback);

        }

        #endregion

    }
}
