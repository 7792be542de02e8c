/*
 * Carries a token, a user name and a password and serves them as ICredentials, so SecurityProvider
 * can flatten them into a NetworkCredential. The properties are JSON-serialized under their own
 * names.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace Privavan.MP3.ViewModel
{
    [JsonObject]
    public class ValroViaCredentials : ICredentials
    {
        private string m_Token;
        private string m_UserName;
        private string m_Password;


        [JsonProperty]
        public string Token
        {
            get { return m_Token; }
            set { m_Token = value; }
        }

        [JsonProperty]
        public string UserName
        {
            get { return m_UserName;}
            set { m_UserName = value; }
        }


        [JsonProperty]
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        /// <summary>
        /// Ignores uri and authType and builds a new NetworkCredential on each call, placing Token
        /// in Domain because NetworkCredential has no token field.
        /// </summary>
        public System.Net.NetworkCredential GetCredential(Uri uri, string authType)
        {
            var cred = new NetworkCredential();
            cred.Domain = Token;
            cred.UserName = UserName;
            cred.Password = Password;
            return cred;
        }
    }
}
