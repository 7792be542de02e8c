using System.Linq;
using Privavan.MP3;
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
        }

        [Fact]
        public void ListsArtists()
        {
            var artists = Wait<ArtistCollection>(Service.EnumerateArtists);
            Assert.Equal("2 Tracks", artists.Artists.Single(a => a.ArtistName == "Mira Stone").DisplayMessage2);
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
            Assert.Equal(new[] { "Paper Skies", "Kite Weather" }, tracks.Tracks.Select(t => t.TrackTitle));
        }
    }
}
