/*
 * Summary plus trackList pair, with no collection base class and no caching flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class TrackResult
    {
        [JsonProperty(PropertyName = "summary")]
        public Summary Summary { get; set; }
        [JsonProperty(PropertyName = "trackList")]
        public List<Track> Tracks { get; set; }
    }
}
