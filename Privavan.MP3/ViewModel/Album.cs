/*
 * Maps one album record from the service's JSON to a plain object through Json.NET attributes, and
 * each property simply stores what it is given. Field types follow the JSON values: trackCount
 * arrives quoted and stays a string, albumSize is a number kept as a long, and hasArt is an
 * integer (1 in the example) rather than a bool.
 */
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
    ///<example>
    /// {
    ///"albumId": "108318",
    ///"albumTitle": "Dark Night Of The Soul",
    ///"artistId": "2259551",
    ///"artistName": "Danger Mouse and Sparklehorse",
    ///"trackCount": "14",
    ///"albumSize": 200714602,
    ///"hasArt": 1,
    ///"albumArtURL": "http://content.valrovia.com/storage/albumartget/108318?&partner_token={partnerToken}&sid={sessionId}"
    ///}
    /// </example>
    [JsonObject]
    public class Album
    {
        private string m_AlbumId;
        private string m_AlbumTitle;
        private string m_ArtistId;
        private string m_ArtistName;
        /// <summary>
        /// Kept as a string, as in the quoted "14" of the example, so callers must parse it before
        /// doing arithmetic.
        /// </summary>
        private string m_TrackCount;
        /// <summary>
        /// Declared long, so values above int.MaxValue (2,147,483,647) still deserialize; the
        /// sample value of 200714602 would fit either type.
        /// </summary>
        private long m_AlbumSize;
        private int m_HasArt;
        /// <summary>
        /// Stored exactly as received. The sample URL still contains the {partnerToken} and
        /// {sessionId} placeholders, and nothing here fills them in.
        /// </summary>
        private string m_AlbumArtUrl;


        [JsonProperty("albumId")]
        public string AlbumId
        {
            get { return m_AlbumId; }
            set { m_AlbumId = value; }
        }

        [JsonProperty("albumTitle")]
        public string AlbumTitle
        {
            get { return m_AlbumTitle; }
            set { m_AlbumTitle = value; }
        }

        [JsonProperty("artistId")]
        public string ArtistId
        {
            get { return m_ArtistId; }
            set { m_ArtistId = value; }
        }

        [JsonProperty("artistName")]
        public string ArtistName
        {
            get { return m_ArtistName; }
            set { m_ArtistName = value; }
        }

        [JsonProperty("trackCount")]
        public string TrackCount
        {
            get { return m_TrackCount; }
            set { m_TrackCount = value; }
        }

        [JsonProperty("albumSize")]
        public long AlbumSize
        {
            get { return m_AlbumSize; }
            set { m_AlbumSize = value; }
        }

        [JsonProperty("hasArt")]
        public int HasArt
        {
            get { return m_HasArt; }
            set { m_HasArt = value; }
        }


        [JsonProperty("albumArtURL")]
        public string AlbumArtUrl
        {
            get { return m_AlbumArtUrl; }
            set { m_AlbumArtUrl = value; }
        }
    }
}
