/*
 * Holds one artist as Json.NET binds it from the service's camel-case JSON; ArtistId is the key
 * GetArtistAlbums filters albums by.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class Artist
    {
        [JsonProperty("artistId")]
        public string ArtistId { get; set; }

        [JsonProperty("artistName")]
        public string ArtistName { get; set; }

        [JsonProperty("artistSize")]
        public string ArtistSize { get; set; }

        [JsonProperty("albumCount")]
        public int AlbumCount { get; set; }

        [JsonProperty("trackCount")]
        public int TrackCount { get; set; }
    }
}
