/*
 * Single track bound from JSON, holding titles, names, play and mix addresses, a storage file key
 * and an album art address.
 */
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
  public class Track
  {
    [JsonProperty("trackId")]
    public string TrackId { get; set; }
    [JsonProperty("trackTitle")]
    public string TrackTitle { get; set; }
    [JsonProperty("trackNumber")]
    public string TrackNumber { get; set; }
    [JsonProperty("albumTitle")]
    public string AlbumTitle { get; set; }
    [JsonProperty("artistName")]
    public string ArtistName { get; set; }
    [JsonProperty("playURL")]
    public string PlayURL { get; set; }
    [JsonProperty("playmixURL")]
    public string PlaymixURL { get; set; }
    [JsonProperty("trackFileKey")]
    public string TrackFileKey { get; set; }
    [JsonProperty("albumArtURL")]
    public string AlbumArtUrl { get; set; }


    public string GetUrlFix()
    {
      // Appends with &, so PlayURL must already hold a query string; a null PlayURL gives just
      // "&ext=.mp3".
      return this.PlayURL + "&ext=.mp3";
    }


  }
}
