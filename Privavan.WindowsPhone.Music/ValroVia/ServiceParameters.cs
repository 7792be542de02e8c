/*
 * Holds parameter bags for service calls: each one is a string dictionary behind typed properties
 * that read and write fixed keys. The base constructor sets the partner token from
 * SecurityProvider.Credentials.Domain and then calls the virtual DefaultParameters, so an override
 * runs before the derived constructor body. The derived constructors add further defaults such as
 * the session id from SecurityProvider.Token. Because of this, SecurityProvider must already hold
 * credentials, and for the data and player bags a token, before any of these objects is
 * constructed. The enum and integer getters parse the stored string back and throw when the key
 * was never set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    public class ServiceParameters
    {
        /// <summary>
        /// With no parser, the value goes through Convert.ChangeType, and any failure returns
        /// default(T); for example, null or "yes" read as bool gives false. A supplied parser is
        /// called directly, so its exceptions propagate.
        /// </summary>
        protected T GetAsType<T>(string parameter, Func<string, T> parser = null) 
        {
            if (parser == null)
            {
                try
                {
                    return (T)Convert.ChangeType(parameter, typeof(T), null);
                }
                catch
                {
                    return default(T);
                }
            }
            else
            {
                return parser.Invoke(parameter);
            }
        }

        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        /// <summary>
        /// Adds the key or overwrites it; each key holds one value, and the last write wins.
        /// </summary>
        protected void SetParameter(string key, string value)
        {
            if (parameters.ContainsKey(key))
            {
                parameters[key] = value;
            }
            else
            {
                parameters.Add(key, value);
            }
        }

        /// <summary>
        /// Exposes the dictionary's own key collection rather than a snapshot, so removing entries
        /// while enumerating it would fail.
        /// </summary>
        public IEnumerable<string> Keys
        {
            get
            {
                return parameters.Keys.AsEnumerable();
            }
        }

        /// <summary>
        /// Returns the removed value, or null when the key is absent, which cannot be told apart
        /// from a stored null.
        /// </summary>
        public string Remove(string key)
        {
            if (parameters.ContainsKey(key))
            {
                string val = parameters[key];
                parameters.Remove(key);

                return val;
            }

            return null;
        }

        public string GetParameter(string key)
        {
            if (parameters.ContainsKey(key))
            {
                return parameters[key];
            }

            return null;
        }

        public string SessionId    
        {
            get
            {
                return GetParameter(Constants.SessionId);
            }
            set
            {
                SetParameter(Constants.SessionId, value);
            }
        }

        public string PartnerToken
        {
            get
            {
                return GetParameter(Constants.PartnerToken);
            }

            set
            {
                SetParameter(Constants.PartnerToken, value);
            }
        }

        /// <summary>
        /// The getter parses the stored name case-insensitively and throws if no output value was
        /// set; the setter stores the enum member name.
        /// </summary>
        public OutputTypes OutputType
        {
            get
            {
                return (OutputTypes)Enum.Parse(typeof(OutputTypes), GetParameter(Constants.Output), true);
            }
            set
            {
                SetParameter(Constants.Output, value.ToString());
            }
        }

        /// <summary>
        /// The partner token is set before DefaultParameters, so an override can overwrite it but
        /// never sees it missing.
        /// </summary>
        public ServiceParameters()
        {
            this.PartnerToken = SecurityProvider.Credentials.Domain;
            DefaultParameters();
        }

        protected virtual void DefaultParameters()
        {
            OutputType = OutputTypes.json;
        }
    }

    public class DataServiceParameters : ServiceParameters
    {
        public ServiceTypes ServiceType
        {
            get
            {
                return (ServiceTypes)Enum.Parse(typeof(ServiceTypes), GetParameter(Constants.Type), true);
            }
            set
            {
                SetParameter(Constants.Type, value.ToString());
            }
        }

        public string PlaylistServiceKey
        {
            get
            {
                return GetParameter(ServiceKeys.playlist_id.ToString());
            }
            set
            {
                SetParameter(ServiceKeys.playlist_id.ToString(), value);
            }
        }

        public string ArtistServiceKey
        {
            get
            {
                return GetParameter(ServiceKeys.artist_id.ToString());
            }
            set
            {
                SetParameter(ServiceKeys.artist_id.ToString(), value);
            }
        }

        public string AlbumServiceKey
        {
            get
            {
                return GetParameter(ServiceKeys.album_id.ToString());
            }
            set
            {
                SetParameter(ServiceKeys.album_id.ToString(), value);
            }
        }

        /// <summary>
        /// A missing or unparsable value reads as false through GetAsType; the setter stores "true"
        /// or "false" in lower case.
        /// </summary>
        public bool MiniData
        {
            get
            {
                return GetAsType<bool>(GetParameter(Constants.MiniData));
            }
            set
            {
                SetParameter(Constants.MiniData, value.ToString().ToLower());
            }
        }

        /// <summary>
        /// Runs after the base constructor has set the partner token and output type; it adds the
        /// session id and sets MiniData to false.
        /// </summary>
        public DataServiceParameters()
        {
            this.SessionId = SecurityProvider.Token.SessionID;
            MiniData = false;
        }


    }

    public class DataServiceSearchParameters : DataServiceParameters
    {
        public string SearchPattern
        {
            get
            {
                return GetParameter(Constants.SearchPattern);
            }
            set
            {
                SetParameter(Constants.SearchPattern, value);
            }
        }

        public ResultDetail ResultDataLevel
        {
            get
            {
                return (ResultDetail)Enum.Parse(typeof(ResultDetail), GetParameter(Constants.ResultDataLevel), true);
            }
            set
            {
                SetParameter(Constants.ResultDataLevel, value.ToString());
            }
        }

        /// <summary>
        /// Runs last in the chain, after partner token, output type, session id and MiniData are
        /// set, and defaults the detail level to min.
        /// </summary>
        public DataServiceSearchParameters()
        {
            this.ResultDataLevel = ResultDetail.min;
        }
    }

    public class PlayerServiceParameters : ServiceParameters
    {

        public string FileKey
        {
            get
            {
                return GetParameter(Constants.FileKey);
            }
            set
            {
                SetParameter(Constants.FileKey, value);
            }
        }

        public string FileFormat
        {
            get
            {
                return GetParameter("fileformat");
            }
            set
            {
                SetParameter("fileformat", value);
            }
        }

        /// <summary>
        /// Unlike the other enum properties, this stores the enum's integer value rather than its
        /// name; the getter throws when no bitrate was set.
        /// </summary>
        public Bitrate Bitrate 
        {
            get
            {
                return (Bitrate)Int32.Parse(GetParameter("bitrate"));
            }
            set
            {
                SetParameter("bitrate", ((int)value).ToString());
            }
        }

        /// <summary>
        /// Stored under "ext", which LockerPlayerService moves out of the query string and into the
        /// URL path.
        /// </summary>
        public string FileName
        {
            get
            {
                return GetParameter("ext");
            }
            set
            {
                SetParameter("ext", value);
            }
        }

        public PlayerServiceParameters() { }

        /// <summary>
        /// Replaces the base default, so player parameters get a session id but no output type; it
        /// is called from the base constructor.
        /// </summary>
        protected override void DefaultParameters()
        {
            this.SessionId = SecurityProvider.Token.SessionID;
        }

    }

    public class LockerStatParameters : ServiceParameters
    {
        public string User
        {
            get
            {
                return GetParameter(Constants.User);
            }
            set
            {
                SetParameter(Constants.User, value);
            }
        }

        public string Count
        {
            get
            {
                return GetParameter(Constants.Count);
            }
            set
            {
                SetParameter(Constants.Count, value);
            }
        }

        /// <summary>
        /// Filter and type are fixed to recently played tracks; User and Count stay unset until the
        /// caller assigns them.
        /// </summary>
        public LockerStatParameters()
        {
            SetParameter(Constants.Filter, "recently_played");
            SetParameter(Constants.Type, Constants.TrackType);
            OutputType = OutputTypes.json;
        }
    }
}
