/*
 * List result whose JSON "albumList" array binds to Albums, alongside the inherited summary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class AlbumCollection : ViewModelCollection
  {
    [JsonProperty("albumList")]
    public List<Album> Albums { get; set; }
  }
}
