/*
 * List result whose JSON "trackList" array binds to Tracks, alongside the inherited summary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class TrackCollection : ViewModelCollection
  {
    [JsonProperty("trackList")]
    public List<Track> Tracks { get; set; }
  }
}
