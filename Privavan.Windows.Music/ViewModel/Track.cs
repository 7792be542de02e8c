/*
 * JSON shape of one locker track as Newtonsoft.Json reads it, with each property mapped to the
 * service's field name. It adds two helpers: the length in minutes, and the playable URL that
 * MediaPlayer uses as its source.
 */
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class Track
    {
        [JsonProperty(PropertyName = "trackId")]
        public string TrackId { get; set; }
        [JsonProperty(PropertyName = "trackTitle")]
        public string TrackTitle { get; set; }
        [JsonProperty(PropertyName = "trackNumber")]
        public string TrackNumber { get; set; }
        [JsonProperty(PropertyName = "trackLength")]
        public long? TrackLength { get; set; }
        [JsonProperty(PropertyName = "trackfilename")]
        public string TrackFileName { get; set; }
        [JsonProperty(PropertyName = "trackfilesize")]
        public long? TrackFileSize { get; set; }
        [JsonProperty(PropertyName = "downloadurl")]
        public string DownloadUrl { get; set; }
        [JsonProperty(PropertyName = "albumId")]
        public string AlbumId { get; set; }
        [JsonProperty(PropertyName = "albumTitle")]
        public string AlbumTitle { get; set; }
        [JsonProperty(PropertyName = "albumYear")]
        public string AlbumYear { get; set; }
        [JsonProperty(PropertyName = "artistName")]
        public string ArtistName { get; set; }
        [JsonProperty(PropertyName = "playURL")]
        public string PlayURL { get; set; }
        [JsonProperty(PropertyName = "playmixURL")]
        public string PlaymixURL { get; set; }
        [JsonProperty(PropertyName = "trackFileKey")]
        public string TrackFileKey { get; set; }
        [JsonProperty(PropertyName = "albumArtURL")]
        public string AlbumArtUrl { get; set; }

        /// <summary>
        /// Treats TrackLength as milliseconds, so 210000 gives 3.5. A missing, zero or negative
        /// length gives 0.
        /// </summary>
        public double GetTimeInMinutes()
        {
            double value = TrackLength.HasValue ? TrackLength.Value : 0L;
            double millisecondsPerMinute = 60d * 1000d;
            if (value > 0)
                return (value / millisecondsPerMinute);

            return 0d;
        }

        public string GetUrlFix()
        {
            return string.Format("{0}&ext=.mp3", PlayURL);
        }
    }
}
