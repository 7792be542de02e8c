/*
 * One playlist from the service's JSON; PlaylistId is the key GetPlaylist sends.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class Playlist
    {
        [JsonProperty("playlistId")]
        public string PlaylistId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
