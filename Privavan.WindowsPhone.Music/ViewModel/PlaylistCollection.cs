/*
 * Holds one page of playlist results as a JSON-bound list with a result summary, and tells a cache
 * to keep it only when the summary counts at least one result.
 */
using System.Collections.Generic;
using System.Windows;
using Newtonsoft.Json;
using Privavan.Windows.Music;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class PlaylistCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty("playlistList")]
        public List<Playlist> Playlists { get; set; }

        public PlaylistCollection()
        {
            this.Summary = new ResultSummary();
            this.Playlists = new List<Playlist>();
        }

        #region ICacheable Members

        public bool ShouldCache
        {
            get
            {
                // A null TotalResults compares as false. Summary is read without a null check, so
                // it must stay non-null, as the constructor leaves it.
                return ( this.Summary.TotalResults > 0 );
            }
        }

        #endregion
    }
}
