/*
 * Runs the Windows Phone music library against the local server on port 5482, whose address
 * LocalServer writes into Constants.ServiceHost before starting it. The constructor signs in and
 * installs the token before each test. The tests list and search the locker, build player and
 * album-art URLs and download them, update the live tile, load a stream, and check credentials and
 * settings in isolated storage. The tests that point the host elsewhere or install an expired
 * token put the old value back in a finally block, so later tests still reach the server signed
 * in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.Phone.Shell;
using Privavan.WindowsPhone.Music;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;
using Xunit;
using static Phone.Tests.LocalServer;
using static Tests.Callback;

namespace Phone.Tests
{
    public class PhoneMusicTests
    {
        static readonly IMusicService Service = MusicServiceFactory.Instance;

        public PhoneMusicTests()
        {
            // Reading Server runs LocalServer's initializer, which sets the host and starts the
            // server before the sign-in below.
            Assert.NotNull(Server);
            var token = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "alice@mail.example", Password = "wonderland" }, done));
            SecurityProvider.SetAuthenticationTokens(token);
        }

        [Fact]
        public void SignInSucceedsAndAWrongPasswordFailsWithTheServersMessage()
        {
            // Here Status is the AuthenticationStatus enum, and IsAuthenticated follows the token
            // that is installed.
            Assert.Equal(AuthenticationStatus.Success, SecurityProvider.Token.Status);
            Assert.True(SecurityProvider.IsAuthenticated);

            var refused = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "alice@mail.example", Password = "nope" }, done));
            Assert.Equal(AuthenticationStatus.Failed, refused.Status);
            Assert.Equal("Invalid username or password.", refused.ErrorMessage);

            // Installing a null token leaves the provider unauthenticated until the next test's
            // constructor installs a fresh one.
            SecurityProvider.SetAuthenticationTokens(null);
            Assert.False(SecurityProvider.IsAuthenticated);

            Assert.Equal(AuthenticationStatus.Success, Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "carol@mail.example", Password = "rock & roll" }, done)).Status);
        }

        [Fact]
        public void ListsArtistsAlbumsTracksPlaylistsAndVideos()
        {
            Assert.Equal(3, Wait<ArtistCollection>(Service.EnumerateArtists).Artists.Count);
            Assert.Equal(4, Wait<AlbumCollection>(Service.EnumerateAlbums).Albums.Count);
            Assert.Equal(6, Wait<TrackCollection>(Service.EnumerateTracks).Tracks.Count);
            Assert.Equal(new[] { "Morning", "Late Night" }, Wait<PlaylistCollection>(Service.EnumeratePlaylists).Playlists.Select(p => p.Title));
            // EnumerateVideos also returns a TrackCollection, so the single video is checked by
            // its TrackFileKey.
            Assert.Equal("video901", Wait<TrackCollection>(Service.EnumerateVideos).Tracks.Single().TrackFileKey);
        }

        [Fact]
        public void ListsAnArtistsAlbums()
        {
            var albums = Wait<AlbumCollection>(done => Service.GetArtistAlbums(new Artist { ArtistId = "1" }, done));
            Assert.Equal(new[] { "Night Harbor", "Tidewater" }, albums.Albums.Select(a => a.AlbumTitle));
        }

        [Fact]
        public void ListsAnAlbumsTracks()
        {
            var tracks = Wait<TrackCollection>(done => Service.GetAlbumTracks(new Album { AlbumId = "11" }, done));
            Assert.Equal("Low Tide", tracks.Tracks.Single().TrackTitle);
            Assert.Equal("The Harbor Lights", tracks.Tracks[0].ArtistName);
        }

        [Fact]
        public void ListsAPlaylistsTracksInOrderAndShufflesEveryTrack()
        {
            var morning = Wait<TrackCollection>(done => Service.GetPlaylist(new Playlist { PlaylistId = "501" }, done));
            // A playlist keeps its stored order, so 201, 101, 111 is compared as given. The
            // shuffled list is sorted before comparing because only its membership is fixed.
            Assert.Equal(new[] { "201", "101", "111" }, morning.Tracks.Select(t => t.TrackId));

            var shuffled = Wait<TrackCollection>(done => Service.GetPlaylist(new ShufflePlaylist(), done));
            Assert.Equal(new[] { "101", "102", "111", "201", "202", "301" }, shuffled.Tracks.Select(t => t.TrackId).OrderBy(id => id));
        }

        [Fact]
        public void SearchesArtistsAlbumsAndTracks()
        {
            Assert.Equal("Quiet Engines", Wait<SearchResults>(done => Service.SearchArtists("engines", done)).ArtistList.Single().ArtistName);
            Assert.Equal("Tidewater", Wait<SearchResults>(done => Service.SearchAlbums("TIDE", done)).AlbumList.Single().AlbumTitle);
            Assert.Empty(Wait<SearchResults>(done => Service.SearchTracks("no such song", done)).TrackList);
        }

        static Uri PlayerUrl(string fileKey, string fileName)
        {
            // The file key and then the file name form the path segments, and the bitrate goes
            // into the query in bits per second: BitRate96 gives bitrate=96000.
            return new LockerPlayerService().CreateServiceEndpoint(LockerStorageOperations.lockerPlay, new PlayerServiceParameters
            {
                FileFormat = "mp3",
                Bitrate = Bitrate.BitRate96,
                FileKey = fileKey,
                FileName = fileName
            });
        }

        [Fact]
        public void PlayerUrlServesTheTrack()
        {
            var url = PlayerUrl("key301", "Engine Room.mp3");
            // The space in the file name is percent-encoded as %20 in the path.
            Assert.Equal("/storage/lockerPlay/key301/Engine%20Room.mp3", url.AbsolutePath);
            Assert.Contains("bitrate=96000", url.Query);
            Assert.Contains("Engine Room", System.Text.Encoding.ASCII.GetString(new WebClient().DownloadData(url)));
        }

        [Fact]
        public void TheTileShowsTheAlbumArtOfTheTrackPlayedLast()
        {
            // Playing key202, Kite Weather from album 20, first is what the tile update is
            // expected to pick up.
            new WebClient().DownloadData(PlayerUrl("key202", "Kite Weather.mp3"));

            new ShellTileUpdateService().GetLatestAlbumArt();
            var tile = ShellTile.ActiveTiles.First();
            // The tile may be updated after GetLatestAlbumArt returns, so this polls up to 100
            // times at 100 ms, about 10 seconds, until the image path ends in /20. If it never
            // does, the asserts below fail.
            for (int i = 0; i < 100 && !(tile.Data is StandardTileData data && data.BackgroundImage.AbsolutePath.EndsWith("/20")); i++)
                Thread.Sleep(100);
            var art = ((StandardTileData)tile.Data).BackgroundImage;
            Assert.Equal("/storage/albumartget/20", art.AbsolutePath);
            // The tile requests the medium size of the album art.
            Assert.Contains("size=medium", art.Query);
            Assert.Equal(0x89, new WebClient().DownloadData(art)[0]);
        }

        [Fact]
        public void StreamLoaderRaisesStreamReadyForAServedStream()
        {
            var art = new AlbumArtService().CreateServiceEndpoint(LockerDataOperations.albumartget,
                new AlbumArtServiceParameters { AlbumServiceKey = "10", Size = AlbumArtSizeOptions.large });
            var loader = new AsynchStreamLoader();
            var bytes = Wait<byte[]>(done =>
            {
                // The handler is attached before GetStream so the StreamReady for this request is
                // not missed, and it copies the bytes out for Wait to return.
                loader.StreamReady += (s, e) =>
                {
                    var copy = new MemoryStream();
                    e.Stream.CopyTo(copy);
                    done(copy.ToArray());
                };
                loader.GetStream(art);
            });
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
        }

        [Fact]
        public void NoAnswerFailsTheSignIn()
        {
            // Port 1 on the loopback address is expected to give no answer, and the sign-in must
            // then call back with Failed instead of never returning.
            Constants.ServiceHost = "http://127.0.0.1:1/";
            try
            {
                var token = Wait<AuthenticationToken>(done => Service.Authenticate(
                    new ValroViaCredentials { UserName = "alice@mail.example", Password = "wonderland" }, done));
                Assert.Equal(AuthenticationStatus.Failed, token.Status);
            }
            finally
            {
                // Restored in finally so that a failing assert cannot leave later tests pointing
                // at the unanswered address.
                Constants.ServiceHost = Server.Address;
            }
        }

        [Fact]
        public void AFailedRequestGivesAnEmptyResultThatIsNotCached()
        {
            // The good token is kept so that finally can put it back for the tests that follow.
            var good = SecurityProvider.Token;
            SecurityProvider.SetAuthenticationTokens(new AuthenticationToken { Status = 1, SessionID = "expired" });
            try
            {
                var count = Server.RequestCount;
                Assert.Empty(Wait<ArtistCollection>(Service.EnumerateArtists).Artists);
                Assert.Empty(Wait<ArtistCollection>(Service.EnumerateArtists).Artists);
                // Both refused requests reach the server: a failed result is an empty collection,
                // not null, and it is not cached.
                Assert.Equal(count + 2, Server.RequestCount);
            }
            finally
            {
                SecurityProvider.SetAuthenticationTokens(good);
            }
        }

        [Fact]
        public void CredentialsAreSavedLoadedRestoredAndCleared()
        {
            SecurityProvider.SaveCredentials(new ValroViaCredentials { UserName = "bob@mail.example", Password = "builder" });
            var loaded = (ValroViaCredentials)SecurityProvider.LoadCredentials();
            Assert.Equal("builder", loaded.Password);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The saved file must not contain the password as plain text.
                using (var reader = new StreamReader(store.OpenFile("_234124.store", FileMode.Open)))
                    Assert.DoesNotContain("builder", reader.ReadToEnd());
                // a file saved before encryption holds the plain XML and still loads
                using (var writer = new StreamWriter(store.CreateFile("_234124.store")))
                    new System.Xml.Serialization.XmlSerializer(typeof(ValroViaCredentials)).Serialize(writer, new ValroViaCredentials { UserName = "bob@mail.example" });
            }
            Assert.Equal("bob@mail.example", ((ValroViaCredentials)SecurityProvider.LoadCredentials()).UserName);

            // resuming after tombstoning: the static credentials are gone, every call reads them
            SecurityProvider.Credentials = null;
            // RestoreCredentials fills the static Credentials again from the stored file, which
            // now holds bob's XML.
            SecurityProvider.RestoreCredentials();
            Assert.Equal("bob@mail.example", SecurityProvider.Credentials.UserName);
            Assert.Equal("Engine Room", Wait<TrackCollection>(done => Service.GetAlbumTracks(new Album { AlbumId = "30" }, done)).Tracks.Single().TrackTitle);

            SecurityProvider.ClearCredentials();
            // After ClearCredentials nothing is stored, so loading gives null.
            Assert.Null(SecurityProvider.LoadCredentials());
        }

        [Fact]
        public void SettingsLoadDefaultsTheFirstTimeAndKeepWhatWasSaved()
        {
            // Deleting settings.app makes Load take the first-run path, with EnablePNS false and
            // SaveLogonCredentials true by default.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                store.DeleteFile("settings.app");

            SettingsProvider.Load();
            Assert.False(SettingsProvider.Settings.EnablePNS);
            Assert.True(SettingsProvider.Settings.SaveLogonCredentials);

            SettingsProvider.Settings.EnablePNS = true;
            SettingsProvider.Save();
            // Loading again after Save reads the changed value back from storage.
            SettingsProvider.Load();
            Assert.True(SettingsProvider.Settings.EnablePNS);
            Assert.Contains("tile", Settings.GetOptInMessage());
        }

        [Fact]
        public void ViewModelSurvivesTheUrlParameterRoundTrip()
        {
            var serializer = ViewModelSerializerFactory.Instance;
            var track = new Track { TrackId = "202", TrackTitle = "Kite Weather & more" };
            // Splitting at the first '=' keeps the value whole. The ampersand in the title must be
            // encoded so that it cannot end the URL parameter early.
            var pair = serializer.SerializeToUrlParameter(track).Split('=', 2);
            Assert.Equal("Privavan_WindowsPhone_Music_ViewModel_Track", pair[0]);
            Assert.DoesNotContain("&", pair[1]);

            var back = serializer.DeserializeFromUrlParameter<Track>(new Dictionary<string, string> { { pair[0], pair[1] } });
            Assert.Equal("Kite Weather & more", back.TrackTitle);

            Assert.Null(serializer.DeserializeFromUrlParameter<Track>(new Dictionary<string, string>()));
            // Unparsable text under the right key gives an object with no fields set rather than
            // null or an exception, unlike a missing key, which gives null.
            Assert.Null(serializer.DeserializeFromUrlParameter<Track>(new Dictionary<string, string> { { pair[0], "not json" } }).TrackId);
        }
    }
}
