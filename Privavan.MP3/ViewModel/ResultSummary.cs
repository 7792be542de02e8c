/*
 * Result summary bound from JSON: the result type as text and the total result count.
 */
using System;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject("summary")]
	public class ResultSummary
	{
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("totalResults")]
    public int TotalResults { get; set; }
	}
}
