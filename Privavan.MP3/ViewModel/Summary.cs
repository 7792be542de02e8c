/*
 * Describes a result set: its kind, as a string such as "album", and the total number of matches.
 * That total can far exceed the items in one response, as with 593563 against 20 in the example.
 */
using System;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
    /// <example>
    /// "summary": {
    /// "type": "album",
    /// "totalResults": 593563
    ///},
    /// </example>
    [JsonObject]
    public class Summary
    {
        private string m_Type;
        private int m_TotalResults;

        [JsonProperty("type")]
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        [JsonProperty("totalResults")]
        public int TotalResults
        {
            get { return m_TotalResults; }
            set { m_TotalResults = value; }
        }
    }
}
