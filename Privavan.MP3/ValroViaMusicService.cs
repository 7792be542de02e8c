/*
 * Exposes the music locker as callback-based calls: list artists, albums, tracks and playlists,
 * list an artist's albums or an album's tracks, and sign in. Each call creates its own data
 * service, builds a lockerData or login URI, and hands the typed callback to InvokeAsynch, which
 * calls it once the JSON reply has been deserialized. Every locker request reads the session ID
 * from SecurityProvider.Token and the partner token from SecurityProvider.Credentials at call
 * time. Authenticate first stores the credentials it is given, because the login parameters are
 * read back from SecurityProvider. The search methods throw NotSupportedException.
 */
using System;
using System.Net;
using Privavan.MP3.ValroVia;
using Privavan.MP3.ViewModel;

namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for ValroViaMusicService
	/// </summary>
	public class ValroViaMusicService : IMusicService
	{
    /// <summary>
    /// Initializes a new instance of the ValroViaMusicService class.
    /// </summary>
    public ValroViaMusicService()
    {
    }

    #region IMusicService Members

    /// <summary>
    /// The "type" parameter picks which collection the locker returns. Here it is "artist", and the
    /// reply is deserialized as an ArtistCollection.
    /// </summary>
    public void EnumerateArtists(Action<ArtistCollection> callback)
    {
      LockerDataService<ArtistCollection> service = new LockerDataService<ArtistCollection>();
      // "output" asks for JSON. The session ID and partner token are taken from SecurityProvider
      // at the moment the request is built, so a later sign-in changes only requests built after
      // it.
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "artist"}
      });
      service.InvokeAsynch(uri, callback);
    }

    /// <summary>
    /// This is the same request as EnumerateArtists, with type "album".
    /// </summary>
    public void EnumerateAlbums(Action<AlbumCollection> callback)
    {
      LockerDataService<AlbumCollection> service = new LockerDataService<AlbumCollection>();
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "album"}
      });
      service.InvokeAsynch(uri, callback);
    }

    /// <summary>
    /// This is the same request as EnumerateArtists, with type "track".
    /// </summary>
    public void EnumerateTracks(Action<TrackCollection> callback)
    {
      LockerDataService<TrackCollection> service = new LockerDataService<TrackCollection>();
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "track"}
      });
      service.InvokeAsynch(uri, callback);
    }

    /// <summary>
    /// This is the same request as EnumerateArtists, with type "playlist".
    /// </summary>
    public void EnumeratePlaylists(Action<PlaylistCollection> callback)
    {
      LockerDataService<PlaylistCollection> service = new LockerDataService<PlaylistCollection>();
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "playlist"}
      });
      service.InvokeAsynch(uri, callback);
    }

    public void SearchArtists(Action<ArtistCollection> callback)
    {
      // None of the three search calls issues a request. Callers get NotSupportedException at
      // once, and the callback is never invoked.
      throw new NotSupportedException("Intentionally left unimplemented.");
    }

    public void SearchAlbums(Action<AlbumCollection> callback)
    {
      throw new NotSupportedException("Intentionally left unimplemented.");
    }

    public void SearchTracks(Action<TrackCollection> callback)
    {
      throw new NotSupportedException("Intentionally left unimplemented.");
    }
    #endregion


    /// <summary>
    /// This is the album listing with an extra artist_id filter taken from the given artist.
    /// </summary>
    public void GetArtistAlbums(Artist artist, Action<AlbumCollection> callback)
    {
      LockerDataService<AlbumCollection> service = new LockerDataService<AlbumCollection>();
      // artist.ArtistId is dereferenced here, so a null artist throws before any request is made.
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "album"},
        { "artist_id", artist.ArtistId}
      });
      service.InvokeAsynch(uri, callback);
    }


    /// <summary>
    /// This is the track listing filtered by album_id, so only the given album's tracks come back.
    /// </summary>
    public void GetAlbumTracks(Album album, Action<TrackCollection> callback)
    {
      LockerDataService<TrackCollection> service = new LockerDataService<TrackCollection>();
      var uri = service.CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters{
        { "output", "json"},
        { "sid", SecurityProvider.Token.SessionID},
        { "partner_token", SecurityProvider.Credentials.Domain},
        { "type", "track"},
        { "album_id", album.AlbumId}
      });
      service.InvokeAsynch(uri, callback);
    }

    /// <summary>
    /// The credentials are stored before the URI is built, because the username, password and
    /// partner token below are read from SecurityProvider.Credentials, not from the argument.
    /// </summary>
    public void Authenticate(ICredentials credentials, Action<AuthenticationToken> callback)
    {
      SecurityProvider.SetCredentials(credentials);
      AuthenticationService service = new AuthenticationService();
      // The username and password travel as query parameters, URL-encoded by AppendParametersToUrl
      // like every other value.
      var uri = service.CreateServiceEndpoint(AuthenticationOperations.login, new ServiceParameters {
        {"output", "json"},
        {"username", SecurityProvider.Credentials.UserName},
        {"password", SecurityProvider.Credentials.Password},
        {"partner_token", SecurityProvider.Credentials.Domain}
      });
      // The token reaches only the callback. This method does not store it; MainPage does so
      // through SetAuthenticationTokens.
      service.InvokeAsynch(uri, callback);
    }
  }
}
