/*
 * JSON base shape carrying a result summary under the "summary" key.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class ViewModelCollection
    {
        [JsonProperty("summary")]
        public ResultSummary Summary { get; set; }
    }
}
