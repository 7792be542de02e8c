/*
 * Wraps a JSON album listing response: one summary object plus the list of Album records.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class AlbumResult
    {
        [JsonProperty("summary")]
        public Summary Summary { get; set; }

        [JsonProperty("albumList")]
        public List<Album> Albums { get; set; }
    }
}
