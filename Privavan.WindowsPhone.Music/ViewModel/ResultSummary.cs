/*
 * Maps a result summary's type label and total count from JSON. A missing totalResults field
 * leaves TotalResults null, which the collections treat as nothing to cache.
 */
using System;
using System.Windows;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject("summary")]
    public class ResultSummary
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("totalResults")]
        public int? TotalResults { get; set; }
    }
}
