/*
 * JSON-mapped artist record whose five stored values come from camel-case JSON keys, plus two
 * computed strings that render the album and track counts as display text.
 */
using System;

using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject]
    public class Artist
    {
        #region Private Members

        private string _artistId;
        private string _artistName;
        /// <summary>
        /// Size is kept as the raw string read from JSON; nothing here parses it.
        /// </summary>
        private string _artistSize;
        private int _albumCount;
        private int _trackCount;

        #endregion

        [JsonProperty("artistId")]
        public string ArtistId
        {
            get { return _artistId; }
            set { _artistId = value; }
        }

        [JsonProperty("artistName")]
        public string ArtistName
        {
            get { return _artistName; }
            set { _artistName = value; }
        }

        [JsonProperty("artistSize")]
        public String ArtistSize
        {
            get { return _artistSize; }
            set { _artistSize = value; }
        }

        [JsonProperty("albumCount")]
        public int AlbumCount
        {
            get { return _albumCount; }
            set { _albumCount = value; }
        }

        [JsonProperty("trackCount")]
        public int TrackCount
        {
            get { return _trackCount; }
            set { _trackCount = value; }
        }
        /// <summary>
        /// Plural only when AlbumCount exceeds 1: 3 gives "3 Albums", while 1 and 0 both take the
        /// singular form, e.g. "0 Album".
        /// </summary>
        public string DisplayMessage1
        {
            get
            {
                return (AlbumCount > 1) ? string.Format("{0} Albums", AlbumCount) : string.Format("{0} Album", AlbumCount);
            }
        }
        /// <summary>
        /// Same rule for TrackCount: 12 gives "12 Tracks", 1 gives "1 Track".
        /// </summary>
        public string DisplayMessage2
        {
            get
            {
                return (TrackCount > 1) ? string.Format("{0} Tracks", TrackCount) : string.Format("{0} Track", TrackCount);
            }
        }
    }

}
