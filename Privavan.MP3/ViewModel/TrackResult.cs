/*
 * Binds "summary" to a Summary and "trackList" to Tracks; it does not derive from
 * ViewModelCollection.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class TrackResult
  {
    [JsonProperty("summary")]
    public Summary Summary { get; set; }
    [JsonProperty("trackList")]
    public List<Track> Tracks { get; set; }
  }
}
