/*
 * Artist entry bound from JSON, plus two computed count labels that have no JsonProperty names.
 */
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class Artist
  {
    [JsonProperty("artistId")]
    public string ArtistId { get; set; }
    [JsonProperty("artistName")]
    public string ArtistName { get; set; }
    [JsonProperty("artistSize")]
    public string ArtistSize { get; set; }
    [JsonProperty("albumCount")]
    public int AlbumCount { get; set; }
    [JsonProperty("trackCount")]
    public int TrackCount { get; set; }
    public string DisplayMessage1
    {
      get
      {
        // Plural only above one: 3 gives "3 Albums", while 1 and 0 give "1 Album" and "0 Album".
        return this.AlbumCount > 1 ? string.Format("{0} Albums", this.AlbumCount) : string.Format("{0} Album", this.AlbumCount);
      }
    }

    public string DisplayMessage2
    {
      get
      {
        // Same rule for tracks: 12 gives "12 Tracks", 1 gives "1 Track".
        return this.TrackCount > 1 ? string.Format("{0} Tracks", this.TrackCount) : string.Format("{0} Track", this.TrackCount);
      }
    }
  }
}
