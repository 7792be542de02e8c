/*
 * Query parameter names and fixed values used when building requests to the ValroVia web services.
 */
namespace Privavan.Windows.Music.ValroVia
{
	public static class Constants
	{
		public static string Output = "output";
		public static string SessionId = "sid";
		public static string PartnerToken = "partner_token";
		public static string Type = "type";
		/// <summary>
		/// Values passed with the Type parameter to pick the kind of item.
		/// </summary>
		public static string ArtistType = "artist";
		public static string AlbumType = "album";
		public static string TrackType = "track";
		public static string PlaylistType = "playlist";
		public static string SearchPattern = "s";
		public static string ResultDataLevel = "result_data_level";
		/// <summary>
		/// The value passed with ResultDataLevel to ask for the fullest result.
		/// </summary>
		public static string ResultDataLevelMax = "max";
		public static string ParameterArtist = "artist_id";
		public static string ParameterAlbum = "album_id";
		public static string UserName = "username";
		public static string Password = "password";
		/// <summary>
		/// Names for the file key and minidata parameters.
		/// </summary>
		public static string FileKey = "fileKey";
		public static string MiniData = "minidata";
	}
}
