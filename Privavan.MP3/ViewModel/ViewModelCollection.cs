/*
 * Base for list results, binding the JSON "summary" object to Summary.
 */
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class ViewModelCollection
  {
    [JsonProperty("summary")]
    public ResultSummary Summary { get; set; }
  }
}
