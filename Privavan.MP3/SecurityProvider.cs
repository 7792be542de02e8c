/*
 * Holds process-wide credentials and the authentication token in static state and raises an event
 * whenever either is set. SetCredentials keeps the supplied ICredentials but exposes the
 * NetworkCredential it yields for a null URI and an empty auth type. Subscribers always receive
 * null as the sender.
 */
using System;
using System.Net;
using Privavan.MP3.ViewModel;

namespace Privavan.MP3
{
    public static class SecurityProvider
    {
        public static event EventHandler<SecurityProviderEventArgs<ICredentials>> CredentialsChanged;

        public static event EventHandler<SecurityProviderEventArgs<AuthenticationToken>> TokenChanged;

        private static ICredentials _Credentials;

        public static NetworkCredential Credentials { get; private set; }

        public static AuthenticationToken Token { get; private set; }

        public static void SetCredentials(ICredentials credentials)
        {
            _Credentials = credentials;
            // Null credentials throw here, before any event fires. With ValroViaCredentials, the
            // resulting Domain holds the token.
            Credentials = _Credentials.GetCredential(null, "");

            if (CredentialsChanged != null)
                CredentialsChanged(null, new SecurityProviderEventArgs<ICredentials>() { Source = Credentials });
        }


        public static void SetAuthenticationTokens(AuthenticationToken token)
        {
            Token = token;
            if (TokenChanged != null)
                TokenChanged(null, new SecurityProviderEventArgs<AuthenticationToken>() { Source = token });
        }








    }

    public class SecurityProviderEventArgs<T> : EventArgs
    {
        public T Source { get; set; }
    }
}
