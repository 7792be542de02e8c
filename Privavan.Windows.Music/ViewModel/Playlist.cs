/*
 * JSON-mapped playlist record whose properties are all strings taken from camel-case keys, plus a
 * ShufflePlaylist subclass that only presets its id to an operation name, so it can be passed
 * wherever a Playlist is expected.
 */
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    public class ShufflePlaylist : Playlist
    {
        #region Constructors
        public ShufflePlaylist()
        {
            // The id becomes "RANDOM_TRACKS"; the setter stays public, so a later assignment or
            // deserialization can replace it.
            this.PlaylistId = ValroVia.LockerPlaylistOperations.RANDOM_TRACKS.ToString();
        }
        #endregion
    }

    [JsonObject]
    public class Playlist
    {
        #region Private Members

        private string _playlistId;
        private string _playlistTitle;
        private string _title;
        private string _fileName;
        /// <summary>
        /// Counts, dates and sizes stay strings exactly as received; nothing here parses them.
        /// </summary>
        private string _fileCount;
        private string _dateModified;
        private string _playListSize;

        #endregion

        #region Public Properties

        [JsonProperty("playlistId")]
        public string PlaylistId
        {
            get { return _playlistId; }
            set { _playlistId = value; }
        }

        [JsonProperty("playlistTitle")]
        public string PlaylistTitle
        {
            get { return _playlistTitle; }
            set { _playlistTitle = value; }
        }

        [JsonProperty("title")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [JsonProperty("fileName")]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        [JsonProperty("fileCount")]
        public string FileCount
        {
            get { return _fileCount; }
            set { _fileCount = value; }
        }

        [JsonProperty("dateModified")]
        public string DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        /// <summary>
        /// The C# name is PlayListSize but the JSON key is playlistSize; the attribute makes the
        /// mapping.
        /// </summary>
        [JsonProperty("playlistSize")]
        public string PlayListSize
        {
            get { return _playListSize; }
            set { _playListSize = value; }
        }

        #endregion

    }


}
