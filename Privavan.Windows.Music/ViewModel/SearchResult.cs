/*
 * Json.NET models for a search summary: the search text, the result type, and separate result
 * counts for artists, albums and tracks.
 */
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
	[JsonObject]
	public class SearchResultCollection
	{
		[JsonProperty("summary")]
		public SearchResultSummary Summary { get; set; }
	}

	[JsonObject]
	public class SearchResultSummary
	{
		[JsonProperty("search")]
		public string Search { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		/// <summary>
		/// Here totalResults is an object of per-kind counts, unlike the single integer in
		/// ResultSummary.
		/// </summary>
		[JsonProperty("totalResults")]
		public TotalResults TotalResults { get; set; }
	}

	[JsonObject]
	public class TotalResults
	{
		[JsonProperty("artist")]
		public int Artist { get; set; }

		[JsonProperty("album")]
		public int Album { get; set; }

		[JsonProperty("track")]
		public int Track { get; set; }
	}
}
