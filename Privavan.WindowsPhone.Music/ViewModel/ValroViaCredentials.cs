/*
 * Carries the user's token, user name and password, and returns them as a new NetworkCredential on
 * every call, whatever the URI or authentication type, with the token in Domain.
 */
using System;
using System.Net;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    /// <summary>
    /// The user's ValroVia credentials; SecurityProvider stores them as XML.
    /// </summary>
    public class ValroViaCredentials : ICredentials
    {
        public string Token { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return new NetworkCredential
            {
                Domain = this.Token,
                UserName = this.UserName,
                Password = this.Password
            };
        }
    }
}
