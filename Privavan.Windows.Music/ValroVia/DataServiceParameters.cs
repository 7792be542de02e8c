/*
 * Typed request parameters for data and authentication calls, where each property reads and writes
 * a string entry in the ServiceParameters dictionary. Data parameters take the session ID from
 * SecurityProvider.Token when constructed, so a token must be set first. Authentication parameters
 * skip that step and need only the credentials read by the base constructor.
 */
using System;
using System.Web;

namespace Privavan.Windows.Music.ValroVia
{
    public class DataServiceParameters : ServiceParameters
    {
        public DataServiceParameters()
        {
            this.SessionId = SecurityProvider.Token.SessionID;
            this.MiniData = false;
        }

        /// <summary>
        /// Enum values are stored by member name; the getter throws when Type was never set,
        /// because Enum.Parse receives null.
        /// </summary>
        public ServiceTypes ServiceType { get { return (ServiceTypes)Enum.Parse(typeof(ServiceTypes), GetParameter(Constants.Type)); } set { SetParameter(Constants.Type, value.ToString()); } }
        /// <summary>
        /// Keys come from enum member names, so this entry is stored under "playlist_id".
        /// </summary>
        public string PlaylistServiceKey { get { return GetParameter(ServiceKeys.playlist_id.ToString()); } set { SetParameter(ServiceKeys.playlist_id.ToString(), value); } }
        public string ArtistServiceKey { get { return GetParameter(ServiceKeys.artist_id.ToString()); } set { SetParameter(ServiceKeys.artist_id.ToString(), value); } }
        public string AlbumServiceKey { get { return GetParameter(ServiceKeys.album_id.ToString()); } set { SetParameter(ServiceKeys.album_id.ToString(), value); } }
        /// <summary>
        /// Stored as lowercase "true" or "false"; GetAsType converts it back and yields false when
        /// the entry is missing or cannot be converted.
        /// </summary>
        public bool MiniData { get { return GetAsType<bool>(GetParameter(Constants.MiniData)); } set { SetParameter(Constants.MiniData, value.ToString().ToLower()); } }
    }

    public class DataServiceSearchParameters : DataServiceParameters
    {
        public DataServiceSearchParameters()
        {
            // By this point the base constructors have already set the output type, partner token,
            // session ID and MiniData.
            this.ResultDataLevel = ResultDetail.min;
        }

        public string SearchPattern { get { return GetParameter(Constants.SearchPattern); } set { SetParameter(Constants.SearchPattern, value); } }
        public ResultDetail ResultDataLevel { get { return (ResultDetail)Enum.Parse(typeof(ResultDetail), GetParameter(Constants.ResultDataLevel)); } set { SetParameter(Constants.ResultDataLevel, value.ToString()); } }
    }

    public class AuthenticationServiceParameters : ServiceParameters
    {
        public AuthenticationServiceParameters() { }

        public string UserName { get { return GetParameter(Constants.UserName); } set { SetParameter(Constants.UserName, value); } }
        public string Password { get { return GetParameter(Constants.Password); } set { SetParameter(Constants.Password, value); } }
    }
}
