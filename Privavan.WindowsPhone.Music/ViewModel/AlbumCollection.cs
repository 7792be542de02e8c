/*
 * Holds one page of album results as a JSON-bound list with a result summary, and tells a cache
 * to keep it only when the summary counts at least one result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Privavan.Windows.Music;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class AlbumCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty("albumList")]
        public List<Album> Albums { get; set; }

        public AlbumCollection()
        {
            this.Albums = new List<Album>();
            this.Summary = new ResultSummary();
        }

        #region ICacheable Members

        public bool ShouldCache
        {
            get
            {
                return ( this.Summary != null && this.Summary.TotalResults > 0 );
            }
        }

        #endregion
    }
}
