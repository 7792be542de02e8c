/*
 * Exercises the MP3 library's music service against the local server. The constructor signs in as
 * one user and installs the returned token. The tests then list artists, an artist's albums and an
 * album's tracks through callbacks awaited by Wait, and check how an endpoint path is formed.
 */
using System.Linq;
using Privavan.MP3;
using Privavan.MP3.ValroVia;
using Privavan.MP3.ViewModel;
using Xunit;
using static Desktop.Tests.LocalServer;
using static Tests.Callback;

namespace Desktop.Tests
{
    public class MP3Tests
    {
        static readonly IMusicService Service = MusicServiceFactory.Instance;
        readonly AuthenticationToken token;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh token,
        /// which also undoes an expired token installed by an earlier test.
        /// </summary>
        public MP3Tests()
        {
            Assert.NotNull(Server);
            token = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "bob@mail.example", Password = "builder" }, done));
            SecurityProvider.SetAuthenticationTokens(token);
        }

        [Fact]
        public void SignsIn()
        {
            Assert.Equal(1, token.Status);
            Assert.Equal("bob@mail.example", token.UserName);

            var carol = Wait<AuthenticationToken>(done => Service.Authenticate(
                new ValroViaCredentials { UserName = "carol@mail.example", Password = "rock & roll" }, done));
            Assert.Equal(1, carol.Status);
        }

        [Fact]
        public void ListsArtists()
        {
            var artists = Wait<ArtistCollection>(Service.EnumerateArtists);
            // DisplayMessage2 carries the track count as text, so Mira Stone with two tracks shows
            // "2 Tracks".
            Assert.Equal("2 Tracks", artists.Artists.Single(a => a.ArtistName == "Mira Stone").DisplayMessage2);

            // a refused request still calls back, with no result
            SecurityProvider.SetAuthenticationTokens(new AuthenticationToken { Status = 1, SessionID = "expired" });
            Assert.Null(Wait<ArtistCollection>(Service.EnumerateArtists));
        }

        [Fact]
        public void AnEndpointWithoutParametersNamesItsOperation()
        {
            // With empty ServiceParameters the path ends in the operation's name and nothing
            // follows it.
            var uri = new LockerDataService<ArtistCollection>().CreateServiceEndpoint(LockerDataOperations.lockerData, new ServiceParameters());
            Assert.Equal("/api/v1/lockerData", uri.AbsolutePath);
        }

        [Fact]
        public void ListsAnArtistsAlbums()
        {
            var albums = Wait<AlbumCollection>(done => Service.GetArtistAlbums(new Artist { ArtistId = "2" }, done));
            Assert.Equal("Paper Skies", albums.Albums.Single().AlbumTitle);
        }

        [Fact]
        public void ListsAnAlbumsTracks()
        {
            var tracks = Wait<TrackCollection>(done => Service.GetAlbumTracks(new Album { AlbumId = "20" }, done));
            // The sequence comparison checks order as well as titles, so the tracks must come back
            // in the server's order.
            Assert.Equal(new[] { "Paper Skies", "Kite Weather" }, tracks.Tracks.Select(t => t.TrackTitle));
        }
    }
}
