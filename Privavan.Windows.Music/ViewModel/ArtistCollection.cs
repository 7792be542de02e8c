/*
 * Artist list view model read from the "artistList" JSON field. It asks to be cached only when the
 * summary reports at least one result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class ArtistCollection : ViewModelCollection, ICacheable
    {
        [JsonProperty(PropertyName = "artistList")]
        public List<Artist> Artists { get; set; }

        public bool ShouldCache
        {
            get
            {
                return this.Summary.TotalResults > 0;
            }
        }
    }
}
