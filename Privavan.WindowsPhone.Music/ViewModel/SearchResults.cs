/*
 * Holds the artist, album and track lists of a search reply; a list absent from the JSON stays
 * null, since nothing initializes it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class SearchResults
    {
        [JsonProperty("artistList")]
        public List<Artist> ArtistList { get; set; }

        [JsonProperty("albumList")]
        public List<Album> AlbumList { get; set; }

        [JsonProperty("trackList")]
        public List<Track> TrackList { get; set; }
    }
}
