/*
 * Holds a ValroVia token, user name and password that Json.NET can write and read, and returns
 * them as a NetworkCredential for any URI and authentication type, with the token in the Domain
 * field.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace Privavan.Windows.Music.ViewModel
{
    [JsonObject, Serializable]
    public class ValroViaCredentials : ICredentials
    {
        [JsonProperty]
        public string Token { get; set; }
        [JsonProperty]
        public string UserName { get; set; }
        [JsonProperty]
        public string Password { get; set; }
        
        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            NetworkCredential credential = new NetworkCredential();
            credential.Domain = this.Token;
            credential.UserName = this.UserName;
            credential.Password = this.Password;

            return credential;
        }
    }
}
