/*
 * List result whose JSON "artistList" array binds to Artists, alongside the inherited summary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class ArtistCollection : ViewModelCollection
  {
    [JsonProperty("artistList")]
    public List<Artist> Artists { get; set; }
  }
}
