/*
 * Holds one page of track results as a JSON-bound list with a result summary, and tells a cache to
 * keep it only when the summary counts at least one result.
 */
using System.Collections.Generic;
using System.Windows;
using Newtonsoft.Json;
using Privavan.Windows.Music;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class TrackCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty("trackList")]
        public List<Track> Tracks { get; set; }

        public TrackCollection()
        {
            this.Tracks = new List<Track>();
            this.Summary = new ResultSummary();
        }

        #region ICacheable Members

        public bool ShouldCache
        {
            get
            {
                // A null Summary or a null TotalResults both give false, because comparing a null
                // int? with 0 is false.
                return ( this.Summary != null && this.Summary.TotalResults > 0 );
            }
        }

        #endregion
    }
}
