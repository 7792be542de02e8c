/*
 * Wraps one page of album results. The summary describes the whole result set, while albumList
 * holds only the albums in this response. JSON fields with no matching property, such as
 * albumListCount, are ignored by Json.NET by default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
    /// <example>
    /// {
    ///     "summary": {
    ///         "type": "album",
    ///         "totalResults": 593563
    ///     },
    ///     "albumList": [

    ///List of albums, see Album class
    /// ],
    ///  "albumListCount": 20
    ///}
    /// </example>
    [JsonObject]
    public class AlbumResult
    {
        private Summary m_Summary;
        private List<Album> m_Albums;
        [JsonProperty("summary")]
        public Summary Summary
        {
            get { return m_Summary; }
            set { m_Summary = value; }
        }

        /// <summary>
        /// Stays null when the JSON has no albumList.
        /// </summary>
        [JsonProperty("albumList")]
        public List<Album> Albums
        {
            get { return m_Albums; }
            set { m_Albums = value; }
        }
    }
}
