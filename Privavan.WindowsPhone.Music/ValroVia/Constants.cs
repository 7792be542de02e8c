namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// Contains shared constants/items for the Mp3 Tunes services
    /// </summary>
    public static class Constants
    {
        public static string Output = "output";
        public static string SessionId = "sid";
        public static string PartnerToken = "partner_token";
        public static string Type = "type";
        public static string ArtistType = "artist";
        public static string AlbumType = "album";
        public static string TrackType = "track";
        public static string PlaylistType = "playlist";
        public static string SearchPattern = "s";
        public static string ResultDataLevel = "result_data_level";
        public static string ResultDataLevelMax = "max";
        public static string ParameterArtist = "artist_id";
        public static string ParameterAlbum = "album_id";
        public static string UserName = "username";
        public static string Password = "password";
        public static string FileKey = "fileKey";
        public static string MiniData = "minidata";
        public static string User = "user";
        public static string Filter = "filter";
        public static string Count = "count";
        /// <summary>
        /// When set (for example "http://127.0.0.1:5480/"), replaces scheme, host and port of every
        /// service URL, keeping path and query. The phone never sets it.
        /// </summary>
        public static string ServiceHost = null;
    }
}
