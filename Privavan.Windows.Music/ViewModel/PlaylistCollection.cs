/*
 * Deserialized list of playlists, read from the JSON "playlistList" array, with summary data from
 * its ViewModelCollection base.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class PlaylistCollection : Privavan.Windows.Music.ViewModel.ViewModelCollection, Privavan.Windows.Music.ICacheable
    {
        #region Constructors

        public PlaylistCollection()
        {
        }

        #endregion

        [JsonProperty(PropertyName = "playlistList")]
        public List<Playlist> Playlists { get; set; }

        #region ICacheable implementation

        /// <summary>
        /// BaseDataService caches this only when the summary reports more than zero results, so an
        /// empty listing is requested again next time.
        /// </summary>
        public bool ShouldCache
        {
            get
            {
                return this.Summary.TotalResults > 0;
            }
        }

        #endregion
    }

}
