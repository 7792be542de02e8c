/*
 * Search response that holds separate artist, album and track lists, mapped from the artistList,
 * albumList and trackList JSON fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class SearchResults : SearchResultCollection
    {
        [JsonProperty(PropertyName = "artistList")]
        public List<Artist> ArtistList { get; set; }
        [JsonProperty(PropertyName = "albumList")]
        public List<Album> AlbumList { get; set; }
        [JsonProperty(PropertyName = "trackList")]
        public List<Track> TrackList { get; set; }
    }
}
