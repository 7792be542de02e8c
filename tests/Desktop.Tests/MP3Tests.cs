using System.Linq;
using Privavan.MP3;
using Privavan.MP3.ViewModel;
using Xunit;
using static Desktop.Tests.LocalServer;

namespace Desktop.Tests
{
    public class MP3Tests
    {
        [Fact]
        public void SignsInThenListsArtistsAlbumsAndTracks()
        {
            Assert.NotNull(Server);
            var service = MusicServiceFactory.Instance;
            var token = Wait<AuthenticationToken>(done => service.Authenticate(
                new ValroViaCredentials { UserName = "bob@mail.example", Password = "builder" }, done));
            Assert.Equal(1, token.Status);
            SecurityProvider.SetAuthenticationTokens(token);

            var artists = Wait<ArtistCollection>(service.EnumerateArtists);
            var mira = artists.Artists.Single(a => a.ArtistName == "Mira Stone");
            Assert.Equal("2 Tracks", mira.DisplayMessage2);

            var albums = Wait<AlbumCollection>(done => service.GetArtistAlbums(mira, done));
            Assert.Equal("Paper Skies", albums.Albums.Single().AlbumTitle);

            var tracks = Wait<TrackCollection>(done => service.GetAlbumTracks(albums.Albums[0], done));
            Assert.Equal(new[] { "Paper Skies", "Kite Weather" }, tracks.Tracks.Select(t => t.TrackTitle));
        }
    }
}
