/*
 * Playlist type with no members; deserializing into it keeps no data.
 */
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
  [JsonObject]
	public class Playlist
	{
	}
}
