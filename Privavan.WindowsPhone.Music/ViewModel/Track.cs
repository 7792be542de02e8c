/*
 * Holds one track as bound from the service's JSON; its AlbumId is what album art lookups send.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class Track
    {
        [JsonProperty("trackId")]
        public string TrackId { get; set; }

        [JsonProperty("trackTitle")]
        public string TrackTitle { get; set; }

        /// <summary>
        /// A string, so sorting by it puts "10" before "2".
        /// </summary>
        [JsonProperty("trackNumber")]
        public string TrackNumber { get; set; }

        [JsonProperty("trackfilename")]
        public string TrackFileName { get; set; }

        /// <summary>
        /// Nullable, so a null trackfilesize in the JSON binds as null instead of failing.
        /// </summary>
        [JsonProperty("trackfilesize")]
        public long? TrackFileSize { get; set; }

        [JsonProperty("albumId")]
        public string AlbumId { get; set; }

        [JsonProperty("albumTitle")]
        public string AlbumTitle { get; set; }

        [JsonProperty("artistName")]
        public string ArtistName { get; set; }

        [JsonProperty("trackFileKey")]
        public string TrackFileKey { get; set; }
    }
}
