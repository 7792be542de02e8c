/*
 * Track list view model read from "trackList"; an empty result (TotalResults 0) is not cached.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class TrackCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty(PropertyName = "trackList")]
        public List<Track> Tracks { get; set; }

        public bool ShouldCache
        {
            get
            {
                return this.Summary.TotalResults > 0;
            }
        }
    }
}
