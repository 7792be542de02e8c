/*
 * Result metadata: a type string and a total count; ShouldCache checks whether TotalResults is
 * above zero.
 */
using System;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class Summary
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "totalResults")]
        public int TotalResults { get; set; }
    }
}
