/*
 * Checks album-art lookup against the local server that LocalServer starts. A known album and
 * artist pair yields small and large image URLs on that server, and the large image downloads. An
 * unknown pairing, a missing access key or a wrong secret key each yield empty strings, not null
 * or an exception.
 */
using System.Net;
using Privavan.Windows.Amazon;
using Xunit;
using static Desktop.Tests.LocalServer;
using static Tests.Callback;

namespace Desktop.Tests
{
    public class AmazonTests
    {
        [Fact]
        public void LocatesTheArtOfAnAlbum()
        {
            // Reading Server forces LocalServer's static initializer to start the local server
            // before the lookup sends its request.
            Assert.NotNull(Server);
            var art = AlbumArtService.Locate(new AmazonCredentials(), "Tidewater", "The Harbor Lights");
            Assert.Equal("http://127.0.0.1:5481/images/11?size=small", art.SmallUrl);
            Assert.Equal("http://127.0.0.1:5481/images/11?size=large", art.LargeUrl);
            Assert.Equal(0x89, new WebClient().DownloadData(art.LargeUrl)[0]);
        }

        [Fact]
        public void GivesEmptyUrlsForAnUnknownAlbumNoKeyOrNoAnswer()
        {
            Assert.NotNull(Server);
            var unknown = AlbumArtService.Locate(new AmazonCredentials(), "Tidewater", "Mira Stone");
            Assert.Equal("", unknown.SmallUrl);
            Assert.Equal("", unknown.LargeUrl);

            var noKey = AlbumArtService.Locate(new AmazonCredentials { AccessKey = null }, "Tidewater", "The Harbor Lights");
            Assert.Equal("", noKey.LargeUrl);

            var refused = AlbumArtService.Locate(new AmazonCredentials { SecretKey = "wrong" }, "Tidewater", "The Harbor Lights");
            Assert.Equal("", refused.LargeUrl);
        }
    }
}
