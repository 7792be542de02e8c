/*
 * Json.NET models for album results: a shared summary with result type and count, an album
 * collection built on it that reports whether it is worth caching, the album record itself, and a
 * separate result type with its own Summary class.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
	[JsonObject("summary")]
	public class ResultSummary
	{
		[JsonProperty("type")]
		public string Type { get; set; }
		[JsonProperty("totalResults")]
		public int TotalResults { get; set; }
	}

	[JsonObject]
	public class ViewModelCollection
	{
		[JsonProperty("summary")]
		public ResultSummary Summary { get; set; }
	}

	[JsonObject]
	public class AlbumCollection : ViewModelCollection, ICacheable
	{
		[JsonProperty("albumList")]
		public List<Album> Albums { get; set; }

		/// <summary>
		/// Caches only when the summary counts at least one result; Summary must be set before this
		/// is read.
		/// </summary>
		public bool ShouldCache
		{
			get { return Summary.TotalResults > 0; }
		}
	}

	[JsonObject]
	public class Album
	{
		[JsonProperty("albumId")]
		public string AlbumId { get; set; }

		[JsonProperty("albumTitle")]
		public string AlbumTitle { get; set; }

		[JsonProperty("artistId")]
		public string ArtistId { get; set; }

		[JsonProperty("artistName")]
		public string ArtistName { get; set; }

		/// <summary>
		/// TrackCount is held as a string while AlbumSize is a long, matching the JSON field types.
		/// </summary>
		[JsonProperty("trackCount")]
		public string TrackCount { get; set; }

		[JsonProperty("albumSize")]
		public long AlbumSize { get; set; }

		/// <summary>
		/// HasArt is an integer flag, not a bool.
		/// </summary>
		[JsonProperty("hasArt")]
		public int HasArt { get; set; }

		[JsonProperty("albumArtURL")]
		public string AlbumArtUrl { get; set; }
	}

	/// <summary>
	/// Unlike AlbumCollection, this uses the Summary type rather than ResultSummary and is not
	/// cacheable.
	/// </summary>
	[JsonObject]
	public class AlbumResult
	{
		[JsonProperty("summary")]
		public Summary Summary { get; set; }

		[JsonProperty("albumList")]
		public List<Album> Albums { get; set; }
	}
}
