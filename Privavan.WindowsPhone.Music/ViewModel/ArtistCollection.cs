/*
 * Holds one page of artist results as a JSON-bound list with a result summary, and tells a cache
 * to keep it only when the summary counts at least one result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Privavan.Windows.Music;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class ArtistCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty("artistList")]
        public List<Artist> Artists { get; set; }

        public ArtistCollection()
        {
            this.Artists = new List<Artist>();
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
