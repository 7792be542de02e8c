/*
 * Stores request parameters as a string dictionary that typed properties in this class and derived
 * classes read and write by key. The constructor sets JSON output and copies the partner token
 * from SecurityProvider.Credentials.Domain, so SetCredentials must have run first. Album art
 * parameters also read the session token, so SetAuthenticationTokens must have run before they are
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Privavan.Windows.Music.ValroVia
{
    public class ServiceParameters
    {
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        public ServiceParameters()
        {
            this.OutputType = OutputTypes.json;
            this.PartnerToken = SecurityProvider.Credentials.Domain;
        }

        /// <summary>
        /// Without a parser, it uses Convert.ChangeType and returns default(T) on any failure,
        /// including a missing value; a supplied parser runs without any exception handling.
        /// </summary>
        protected T GetAsType<T>(string parameter, Func<string, T> parser = null)
        {
            if (parser == null)
            {
                try
                {
                    return (T)Convert.ChangeType(parameter, typeof(T));
                }
                catch 
                {
                    return default(T);
                }
            }
            else
            {
                return parser(parameter);
            }
        }

        /// <summary>
        /// Adds the key if it is new, or overwrites the existing value.
        /// </summary>
        protected void SetParameter(string key, string value)
        {
            if (parameters.ContainsKey(key))
                parameters[key] = value;
            else
                parameters.Add(key, value);
        }

        public IEnumerable<string> Keys { get { return parameters.Keys.AsEnumerable<string>(); } }

        /// <summary>
        /// Returns the removed value, or null when the key is absent, which matches what
        /// GetParameter returns.
        /// </summary>
        public string Remove(string key)
        {
            if (parameters.ContainsKey(key))
            {
                var value = parameters[key];
                parameters.Remove(key);
                return value;
            }
            return null;
        }

        public string GetParameter(string key)
        {
            if (parameters.ContainsKey(key))
                return parameters[key];
            else
                return null;
        }
        public string SessionId { get { return GetParameter(Constants.SessionId); } set { SetParameter(Constants.SessionId, value); } }
        public string PartnerToken { get { return GetParameter(Constants.PartnerToken); } set { SetParameter(Constants.PartnerToken, value); } }
        public OutputTypes OutputType { get { return (OutputTypes)Enum.Parse(typeof(OutputTypes), GetParameter(Constants.Output)); } set { SetParameter(Constants.Output, value.ToString()); } }
    }

    public class AlbumArtServiceParameters : ServiceParameters
    {
        public string AlbumServiceKey { get { return GetParameter(ServiceKeys.album_id.ToString()); } set { SetParameter(ServiceKeys.album_id.ToString(), value); } }
        /// <summary>
        /// The size is stored by enum member name under the key "size"; the getter throws if it was
        /// never set.
        /// </summary>
        public AlbumArtSizeOptions Size { get { return (AlbumArtSizeOptions)Enum.Parse(typeof(AlbumArtSizeOptions), GetParameter("size")); } set { SetParameter("size", value.ToString()); } }

        public AlbumArtServiceParameters()
        {
            this.SessionId = SecurityProvider.Token.SessionID;
        }
    }
}
