/*
 * Drives the Windows music library against the local server on port 5481, and the constructor
 * signs in as one user before every test. The tests cover sign-in, listing artists, albums, tracks
 * and playlists, shuffle and search, and credential storage. They also build album-art and
 * playback endpoint URLs and download them, round-trip view models through a URL parameter, and
 * measure response caching with the server's request counter. All tests share the static
 * SecurityProvider token and the one server, and the assembly-wide setting in LocalServer keeps
 * them from running in parallel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Privavan.Windows.Music;
using Privavan.Windows.Music.ValroVia;
using Privavan.Windows.Music.ViewModel;
using Xunit;
using static Desktop.Tests.LocalServer;
using static Tests.Callback;

namespace Desktop.Tests
{
    public class WindowsMusicTests
    {
        static readonly IMusicService Service = MusicServiceFactory.Instance;

        public WindowsMusicTests()
        {
            Assert.NotNull(Server);
            var token = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "alice@mail.example", Password = "wonderland" }, done));
            SecurityProvider.SetAuthenticationTokens(token);
        }

        [Fact]
        public void SignInGivesASessionAndAWrongPasswordGivesTheServersError()
        {
            // Status 1 marks a successful sign-in, while the failed attempt below gives 0 together
            // with the server's message.
            Assert.Equal(1, SecurityProvider.Token.Status);
            Assert.False(string.IsNullOrEmpty(SecurityProvider.Token.SessionID));

            var refused = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "alice@mail.example", Password = "wrong" }, done));
            Assert.Equal(0, refused.Status);
            Assert.Equal("Invalid username or password.", refused.ErrorMessage);

            // This password holds a space and an ampersand, and the sign-in still succeeds.
            Assert.Equal(1, Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "carol@mail.example", Password = "rock & roll" }, done)).Status);
        }

        [Fact]
        public void ListsArtists()
        {
            var artists = Wait<ArtistCollection>(Service.EnumerateArtists);
            // TotalResults counts the artists in all the data the server loads from locker.json,
            // which is three here.
            Assert.Equal(3, artists.Summary.TotalResults);
            // DisplayMessage1 is the album count as text: The Harbor Lights has Night Harbor and
            // Tidewater, so it shows "2 Albums".
            Assert.Equal("2 Albums", artists.Artists.Single(a => a.ArtistName == "The Harbor Lights").DisplayMessage1);
        }

        [Fact]
        public void ListsAnArtistsAlbums()
        {
            var albums = Wait<AlbumCollection>(done => Service.GetArtistAlbums(new Artist { ArtistId = "1" }, done));
            Assert.Equal(new[] { "Night Harbor", "Tidewater" }, albums.Albums.Select(a => a.AlbumTitle));
        }

        [Fact]
        public void ListsAnAlbumsTracksWithTheirPlayUrls()
        {
            var tracks = Wait<TrackCollection>(done => Service.GetAlbumTracks(new Album { AlbumId = "10" }, done));
            Assert.Equal(new[] { "Lantern Song", "Salt and Rope" }, tracks.Tracks.Select(t => t.TrackTitle));
            // The sid value comes from the current sign-in and differs each time, so only the
            // prefix and the suffix are compared.
            Assert.StartsWith("http://127.0.0.1:5481/storage/lockerPlay/key101?sid=", tracks.Tracks[0].GetUrlFix());
            Assert.EndsWith("&ext=.mp3", tracks.Tracks[0].GetUrlFix());
        }

        [Fact]
        public void ListsPlaylistsAndAPlaylistsTracks()
        {
            var playlists = Wait<PlaylistCollection>(Service.EnumeratePlaylists);
            Assert.Equal(new[] { "Morning", "Late Night" }, playlists.Playlists.Select(p => p.PlaylistTitle));
            // Playlists[1] is Late Night, and the object taken from the listing is passed back
            // rather than one built by hand.
            var tracks = Wait<TrackCollection>(done => Service.GetPlaylist(playlists.Playlists[1], done));
            Assert.Equal(new[] { "Engine Room", "Salt and Rope" }, tracks.Tracks.Select(t => t.TrackTitle));
        }

        [Fact]
        public void ShuffleGivesEveryTrack()
        {
            // ShufflePlaylist covers every track. Six tracks with six distinct IDs show that none
            // is dropped or repeated, while the order is left unchecked.
            var tracks = Wait<TrackCollection>(done => Service.GetPlaylist(new ShufflePlaylist(), done));
            Assert.Equal(6, tracks.Tracks.Count);
            Assert.Equal(6, tracks.Tracks.Select(t => t.TrackId).Distinct().Count());
        }

        [Fact]
        public void SearchFindsByAnyPartOfTheName()
        {
            // Upper-case SKIES still matches Paper Skies, so the search ignores case and matches
            // part of a name.
            var results = Wait<SearchResults>(done => Service.SearchTracks("SKIES", done));
            Assert.Equal("Paper Skies", results.TrackList.Single().TrackTitle);
            Assert.Equal(1, results.Summary.TotalResults.Album);
        }

        [Fact]
        public void SavedCredentialsLoadBackAndNothingStoredLoadsNull()
        {
            // Deleting the store first makes LoadCredentials see the state where nothing was ever
            // saved.
            File.Delete("_234124.store");
            Assert.Null(SecurityProvider.LoadCredentials());

            SecurityProvider.SaveCredentials(new ValroViaCredentials { UserName = "bob@mail.example", Password = "builder" });
            // The saved file must not hold the password as plain text, yet LoadCredentials must
            // still return it.
            Assert.DoesNotContain("builder", File.ReadAllText("_234124.store"));
            var loaded = (ValroViaCredentials)SecurityProvider.LoadCredentials();
            Assert.Equal("bob@mail.example", loaded.UserName);
            Assert.Equal("builder", loaded.Password);

            // a store written before encryption holds the plain JSON, which still loads
            File.WriteAllText("_234124.store", "{\"UserName\":\"alice@mail.example\",\"Password\":\"wonderland\"}");
            Assert.Equal("wonderland", ((ValroViaCredentials)SecurityProvider.LoadCredentials()).Password);
        }

        [Fact]
        public void AlbumArtUrlServesAnImage()
        {
            // The album key 20 becomes the last path segment and the size goes into the query, and
            // downloading the URL proves the server answers it.
            var url = new AlbumArtService().CreateServiceEndpoint(LockerDataOperations.albumartget,
                new AlbumArtServiceParameters { AlbumServiceKey = "20", Size = AlbumArtSizeOptions.medium });
            Assert.StartsWith("http://127.0.0.1:5481/storage/albumartget/20?", url.ToString());
            var image = new WebClient().DownloadData(url);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4));
        }

        /// <summary>
        /// Supplies the session ID from the signed-in token, then the file key and ext parameters.
        /// The test below expects ext to end the query.
        /// </summary>
        class PlayParameters : ServiceParameters
        {
            public PlayParameters(string fileKey)
            {
                SessionId = SecurityProvider.Token.SessionID;
                SetParameter(Constants.FileKey, fileKey);
                SetParameter("ext", ".mp3");
            }
        }

        [Fact]
        public void PlayerUrlServesTheTracksBytes()
        {
            var url = new LockerPlayerService().CreateServiceEndpoint(LockerStorageOperations.lockerPlay, new PlayParameters("key202"));
            Assert.StartsWith("http://127.0.0.1:5481/storage/lockerPlay/key202?", url.ToString());
            Assert.EndsWith("&ext=.mp3", url.ToString());
            var bytes = new WebClient().DownloadData(url);
            Assert.Equal(0xFF, bytes[0]);
            // The served bytes contain the track's title, which ties key202 to Kite Weather.
            Assert.Contains("Kite Weather", System.Text.Encoding.ASCII.GetString(bytes));
        }

        [Fact]
        public void ViewModelSurvivesTheUrlParameterRoundTrip()
        {
            var album = new Album { AlbumId = "20", AlbumTitle = "Paper Skies", ArtistName = "Mira Stone" };
            // The serialized form is name=value, and splitting at the first '=' only keeps any '='
            // inside the value intact.
            var pair = ViewModelSerializerFactory.Instance.SerializeToUrlParameter(album).Split(new[] { '=' }, 2);
            // The name is the view model's full type name with its dots replaced by underscores.
            Assert.Equal("Privavan_Windows_Music_ViewModel_Album", pair[0]);

            var back = ViewModelSerializerFactory.Instance.DeserializeFromUrlParameter<Album>(
                new Dictionary<string, string> { { pair[0], pair[1] } });
            Assert.Equal("Paper Skies", back.AlbumTitle);
            Assert.Null(ViewModelSerializerFactory.Instance.DeserializeFromUrlParameter<Album>(new Dictionary<string, string>()));
        }

        [Fact]
        public void AnIdenticalRequestIsAnsweredFromTheCacheUnlessItWasEmpty()
        {
            var mira = new Artist { ArtistId = "2" };
            // The first call fills the cache, and the request count read after it is the baseline.
            Wait<AlbumCollection>(done => Service.GetArtistAlbums(mira, done));
            var count = Server.RequestCount;
            var again = Wait<AlbumCollection>(done => Service.GetArtistAlbums(mira, done));
            Assert.Equal("Paper Skies", again.Albums.Single().AlbumTitle);
            // An unchanged count proves that the second identical call made no request.
            Assert.Equal(count, Server.RequestCount);

            var nobody = new Artist { ArtistId = "999" };
            Wait<AlbumCollection>(done => Service.GetArtistAlbums(nobody, done));
            count = Server.RequestCount;
            Assert.Empty(Wait<AlbumCollection>(done => Service.GetArtistAlbums(nobody, done)).Albums);
            // An empty album list is not cached, so the repeated call reaches the server once
            // more.
            Assert.Equal(count + 1, Server.RequestCount);

            // a refused request still calls back, with no result
            SecurityProvider.SetAuthenticationTokens(new AuthenticationToken { Status = 1, SessionID = "expired" });
            // Mira's albums were answered from the cache above, yet with the expired token this
            // call comes back null.
            Assert.Null(Wait<AlbumCollection>(done => Service.GetArtistAlbums(mira, done)));
        }
    }
}
