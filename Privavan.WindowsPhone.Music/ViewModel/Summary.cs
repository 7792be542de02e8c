/*
 * Maps the same type and totalResults JSON fields as ResultSummary into a separate class, and
 * TotalResults stays null when that field is absent.
 */
using System;
using System.Windows;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class Summary
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("totalResults")]
        public int? TotalResults { get; set; }
    }
}
