/*
 * Maps one album record from JSON onto properties through Newtonsoft attribute names.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class Album
    {
        [JsonProperty("albumId")]
        public string AlbumId { get; set; }

        [JsonProperty("albumTitle")]
        public string AlbumTitle { get; set; }
        
        [JsonProperty("artistId")]
        public string ArtistId { get; set; }

        [JsonProperty("artistName")]
        public string ArtistName { get; set; }

        /// <summary>
        /// The track count arrives as a string, unlike the numeric album size.
        /// </summary>
        [JsonProperty("trackCount")]
        public string TrackCount { get; set; }

        [JsonProperty("albumSize")]
        public long? AlbumSize { get; set; }

        /// <summary>
        /// Nullable, so an absent or null field deserializes as null rather than zero.
        /// </summary>
        [JsonProperty("hasArt")]
        public int? HasArt { get; set; }

        [JsonProperty("albumArtURL")]
        public string AlbumArtUrl { get; set; }
    }
}
