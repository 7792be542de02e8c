/*
 * Keeps the user's credentials and session token in static state and stores each as XML in its own
 * isolated-storage file, the credentials encrypted. SetCredentials and SetAuthenticationTokens
 * update the in-memory values and raise their change events, with null as sender. SaveCredentials
 * writes the credentials file and then the token file, while setting a token writes only the token
 * file. RestoreCredentials reads both files back, and ClearCredentials deletes both.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Windows;
using Privavan.WindowsPhone.Music.ViewModel;
using System.Xml.Serialization;

namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// Provides authentication and authorization services to the library.
    /// </summary>
    public static class SecurityProvider
    {
        /// <summary>
        /// Names the token's storage file. The credentials file name is written inline in load,
        /// save and clear, so those three must stay in step.
        /// </summary>
        private const string AUTH_TOKEN_FILE = "xxauthtokenxxxxx";

        #region CredentialsChanged Event
        /// <summary>
        /// Occurs when the credentials are set.
        /// </summary>
        public static event EventHandler<SecurityProviderEventArgs<ICredentials>> CredentialsChanged;
        #endregion

        #region TokenChanged Event
        /// <summary>
        /// Occurs when the authentication token is set.
        /// </summary>
        public static event EventHandler<SecurityProviderEventArgs<AuthenticationToken>> TokenChanged;
        #endregion

        #region IsAuthenticated Property
        /// <summary>
        /// Only SetAuthenticationTokens sets this to true, and restoring a token from storage
        /// leaves it unchanged.
        /// </summary>
        public static bool IsAuthenticated { get; private set; }


        #endregion

        #region _Credentials Property
        /// <summary>
        /// Provides access to the <see cref="ICredentials"/> provided by <see cref="SetCredentials"/>.
        /// </summary>
        private static ICredentials _Credentials { get; set; }
        #endregion

        #region RestoreCredentials Method

        public static void RestoreCredentials()
        {
            // Restored credentials go through SetCredentials, so Credentials is filled and
            // CredentialsChanged fires. An empty or missing file returns null and leaves the
            // current credentials alone.
            ICredentials storedCredentials = LoadCredentials();
            if ( storedCredentials != null )
                SetCredentials( storedCredentials );

            // The token is assigned directly rather than through SetAuthenticationTokens.
            // TokenChanged is therefore not raised and IsAuthenticated is not set, and a missing
            // file sets Token to null.
            Token = LoadToken();
        }
        #endregion

        #region Credentials Property
        /// <summary>
        /// Provides the <see cref="NetworkCredential"/> used to authenticate against the ValroVia web service.
        /// </summary>
        public static NetworkCredential Credentials { get; set; }
        #endregion

        #region Token Property
        /// <summary>
        /// Provides access to an <see cref="AuthenticationToken"/> that is 
        /// used to authenticate against the ValroVia web service post
        /// initial authorization request.  To retrieve the token initially
        /// an authorization request must be executed against the API, 
        /// this can be done using the <see cref="SecurityProvider.SetCredentials"/> method
        /// and providing ValroVia credentials.  Once the token has been retrieved it
        /// canbe persisted to the store to be used in subsequent requests.
        /// </summary>
        public static AuthenticationToken Token { get; private set; }
        #endregion

        #region SetCredentials Method
        /// <summary>
        /// Uses the provide credentials to set the authentication tokens.
        /// </summary>
        /// <param name="credentials"></param>
        public static void SetCredentials( ICredentials credentials )
        {
            // credentials must be non-null. The object is only kept in memory here, and writing it
            // to storage is left to SaveCredentials.
            _Credentials = credentials;

            // empty uri just allows this to pass through the NetworkCredential set
            Credentials = _Credentials.GetCredential( null, "" );

            // The event carries the NetworkCredential, not the object passed in.
            if ( CredentialsChanged != null )
                CredentialsChanged( null, new SecurityProviderEventArgs<ICredentials>()
                {
                    Source = Credentials
                } );
        }
        #endregion

        #region SetAuthenticationTokens Method
        public static void SetAuthenticationTokens( AuthenticationToken token )
        {
            Token = token;
            // IsAuthenticated is true only while a token is held. A null token is not saved, so
            // the file keeps any earlier token.
            IsAuthenticated = token != null;

            if ( token != null )
                SaveToken();
            // TokenChanged fires after the save, so a handler can rely on a non-null token already
            // being on disk.
            if ( TokenChanged != null )
                TokenChanged( null, new SecurityProviderEventArgs<AuthenticationToken>()
                {
                    Source = token
                } );
        }
        #endregion

        #region LoadCredentials Method

        public static ICredentials LoadCredentials()
        {
            // Deserializes into this fixed credentials type, so the stored XML must have been
            // written from that type.
            XmlSerializer xml = new XmlSerializer( typeof( ValroViaCredentials ) );

            ValroViaCredentials data = null;
            using ( var fileStore = IsolatedStorageFile.GetUserStoreForApplication() )
            {
                // OpenOrCreate makes an empty file when none exists, so a first run reaches the
                // length check below and returns null rather than throwing.
                using ( var fileStream = new IsolatedStorageFileStream( "_234124.store", System.IO.FileMode.OpenOrCreate, fileStore ) )
                {
                    if ( fileStream.Length > 0 )
                    {
                        byte[] stored = new BinaryReader( fileStream ).ReadBytes( (int)fileStream.Length );
                        try
                        {
                            stored = ProtectedData.Unprotect( stored, null );
                        }
                        catch ( CryptographicException )
                        {
                            // a file saved before the credentials were encrypted holds the plain XML
                        }
                        data = (ValroViaCredentials)xml.Deserialize( new MemoryStream( stored ) );
                    }
                }
            }
            System.Diagnostics.Debug.WriteLine("Loaded Credentials");
            return data;
        }

        private static AuthenticationToken LoadToken()
        {
            XmlSerializer xml = new XmlSerializer( typeof( AuthenticationToken ) );

            AuthenticationToken data = null;
            using ( var fileStore = IsolatedStorageFile.GetUserStoreForApplication() )
            {
                // As with the credentials file, an absent or empty token file yields null.
                using ( var fileStream = new IsolatedStorageFileStream( AUTH_TOKEN_FILE, System.IO.FileMode.OpenOrCreate, fileStore ) )
                {
                    if ( fileStream.Length > 0 )
                        data = (AuthenticationToken)xml.Deserialize( fileStream );
                }
            }

            System.Diagnostics.Debug.WriteLine("Loaded Token");
            return data;
        }
        #endregion

        #region SaveCredentials Method
        public static void SaveCredentials( ICredentials credentials )
        {
            using ( var file = IsolatedStorageFile.GetUserStoreForApplication() )
            {
                using ( MemoryStream ms = new MemoryStream() )
                {
                    // The serializer is built from the credentials' runtime type, so members of a
                    // derived type are written to the XML.
                    Type type = credentials.GetType();
                    XmlSerializer serializer = new XmlSerializer( type );
                    serializer.Serialize( ms, credentials );
                    // The XML is encrypted for this user of this device before it is written.
                    byte[] data = ProtectedData.Protect( ms.ToArray(), null );
                    ms.SetLength( 0 );
                    ms.Write( data, 0, data.Length );
                    ms.Seek( 0, SeekOrigin.Begin );

                    // CreateFile replaces any existing file, so each save overwrites the previous
                    // credentials.
                    using ( IsolatedStorageFileStream stream = file.CreateFile( "_234124.store" ) )
                    {
                        if ( stream == null )
                            throw new Exception();

                        // Both sizes are 1 MiB, so the inner loop writes each chunk in a single Write.
                        // For example, 3,000 encrypted bytes give one Read of 3,000 and one Write, then a
                        // Read of 0 ends the loop.
                        int blockSize = 1024 * 1024;
                        int bufferSize = 1024 * 1024;
                        byte[] buffer = new byte[blockSize];

                        while ( true )
                        {
                            int count = ms.Read( buffer, 0, blockSize );
                            if ( count <= 0 )
                                break;
                            int remaining = count;
                            while ( remaining > 0 )
                            {
                                stream.Write( buffer, 0, Math.Min( remaining, bufferSize ) );
                                remaining -= Math.Min( remaining, bufferSize );
                            }
                        }

                        stream.Close();
                    }
                }
            }

            // Saving credentials also rewrites the token file when a token is held, so the two
            // files are written together.
            if ( Token != null )
                SaveToken();
        }

        private static void SaveToken()
        {
            using ( var file = IsolatedStorageFile.GetUserStoreForApplication() )
            {
                using ( MemoryStream ms = new MemoryStream() )
                {
                    // Token must be non-null here, and both callers check that before calling.
                    Type type = Token.GetType();
                    XmlSerializer serializer = new XmlSerializer( type );
                    serializer.Serialize( ms, Token );
                    ms.Seek( 0, SeekOrigin.Begin );

                    // Copies the serialized token the same way SaveCredentials copies the
                    // credentials, overwriting the previous token file.
                    using ( IsolatedStorageFileStream stream = file.CreateFile( AUTH_TOKEN_FILE ) )
                    {
                        if ( stream == null )
                            throw new Exception();

                        int blockSize = 1024 * 1024;
                        int bufferSize = 1024 * 1024;
                        byte[] buffer = new byte[blockSize];

                        while ( true )
                        {
                            int count = ms.Read( buffer, 0, blockSize );
                            if ( count <= 0 )
                                break;
                            int remaining = count;
                            while ( remaining > 0 )
                            {
                                stream.Write( buffer, 0, Math.Min( remaining, bufferSize ) );
                                remaining -= Math.Min( remaining, bufferSize );
                            }
                        }

                        stream.Close();
                    }
                }
            }
        }
        #endregion

        #region ClearCredentials Method
        public static void ClearCredentials()
        {
            using ( var file = IsolatedStorageFile.GetUserStoreForApplication() )
            {
                try
                {
                    // Each delete has its own try, so a failure on the first file still lets the
                    // second be removed. Deleting a file that does not exist throws, which shows a
                    // message box.
                    file.DeleteFile( "_234124.store" );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( ex.Message, "An error occured.", System.Windows.MessageBoxButton.OK );
                }

                try
                {
                    // Only the files are removed, and Credentials, Token and IsAuthenticated keep
                    // their in-memory values until set again.
                    file.DeleteFile( AUTH_TOKEN_FILE );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( ex.Message, "An error occured.", System.Windows.MessageBoxButton.OK );
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Event data for the change events, carrying the new credentials or token in Source.
    /// </summary>
    public class SecurityProviderEventArgs<T> : EventArgs
    {
        public T Source { get; set; }
    }

}
