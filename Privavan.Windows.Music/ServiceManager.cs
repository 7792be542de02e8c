/*
 * Holds the app-wide shared services: an in-memory view model cache, a JSON serializer instance,
 * and a static store of the current credentials and session token. SecurityProvider keeps the
 * credentials and the token in static properties and raises an event whenever either is replaced.
 * It can also save credentials to a local file encrypted with Windows DPAPI for the current user,
 * and load them back. Parameter classes read these static values when they are constructed, so
 * SetCredentials and SetAuthenticationTokens must run before any request parameters are built.
 * Each factory creates one instance in its static constructor and gives that same object to every
 * caller.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Privavan.Windows.Music
{
    /// <summary>
    /// Thread-safe key/value cache that is shared through ViewModelCacheFactory; setting a key a
    /// second time keeps only the last instance.
    /// </summary>
    public class DefaultViewModelCacheProvider : IViewModelCacheProvider
    {
        private ConcurrentDictionary<object, object> dataCache;

        public DefaultViewModelCacheProvider()
        {
            this.dataCache = new ConcurrentDictionary<object, object>();
        }

        public void SetCacheItem(object key, object instance)
        {
            this.dataCache[key] = instance;
        }

        /// <summary>
        /// Throws if the key is absent or if the stored object is not a T.
        /// </summary>
        public T GetCacheItem<T>(object key)
        {
            return (T)this.dataCache[key];
        }

        public object GetCacheItem(object key)
        {
            return this.dataCache[key];
        }

        /// <summary>
        /// Because every exception from the indexer is caught, a missing key, a null key and a
        /// stored null value all count as absent.
        /// </summary>
        public bool CacheItemExists(object key)
        {
            try
            {
                return (this.dataCache[key] != null);
            }
            catch
            {
                return false;
            }
        }
    }

    public static class SecurityProvider
    {
        public static event EventHandler<SecurityProviderEventArgs<ICredentials>> CredentialsChanged;
        public static event EventHandler<SecurityProviderEventArgs<Privavan.Windows.Music.ViewModel.AuthenticationToken>> TokenChanged;

        private static ICredentials _Credentials { get; set; }
        public static NetworkCredential Credentials { get; private set; }
        public static ViewModel.AuthenticationToken Token { get; private set; }

        /// <summary>
        /// Credentials keeps the NetworkCredential resolved from the given ICredentials, and that
        /// resolved object, not the original, is passed to CredentialsChanged with a null sender.
        /// </summary>
        public static void SetCredentials(ICredentials credentials)
        {
            _Credentials = credentials;
            Credentials = _Credentials.GetCredential(null, "");
            if (CredentialsChanged != null)
                CredentialsChanged(null, new SecurityProviderEventArgs<ICredentials> { Source = Credentials });
        }

        /// <summary>
        /// ServiceParameters subclasses read SessionID from this token when they are constructed,
        /// so it must be set before they are built; listeners receive a null sender.
        /// </summary>
        public static void SetAuthenticationTokens(ViewModel.AuthenticationToken token)
        {
            Token = token;
            if (TokenChanged != null)
                TokenChanged(null, new SecurityProviderEventArgs<ViewModel.AuthenticationToken> { Source = token });
        }

        /// <summary>
        /// Loads saved credentials from file drive.
        /// </summary>
        public static ICredentials LoadCredentials()
        {
            try
            {
                // The file name is relative, so it resolves against the process's current
                // directory; a missing file or JSON that cannot be parsed ends in the catch and
                // yields null.
                using (System.IO.StreamReader storageReader = new System.IO.StreamReader("_234124.store"))
                {
                    return JsonConvert.DeserializeObject<ViewModel.ValroViaCredentials>(ReadStoredJson(storageReader.ReadToEnd()));
                }
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts both formats: Base64 DPAPI data is decrypted for the current user, while text
        /// that is not Base64 (such as raw JSON starting with "{") or that fails to decrypt is
        /// returned unchanged.
        /// </summary>
        private static string ReadStoredJson(string content)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(content.Trim()), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return content;
            }
            catch (CryptographicException)
            {
                return content;
            }
        }

        /// <summary>
        /// The credential's Domain is saved in the Token field alongside the user name and
        /// password. With a null argument or no resolved credential, the JSON literal null is
        /// encrypted and written over the file, so a later LoadCredentials returns null.
        /// </summary>
        public static void SaveCredentials(ICredentials c)
        {
            ViewModel.ValroViaCredentials stored = null;
            if (c != null)
            {
                NetworkCredential credential = c.GetCredential(null, "");
                if (credential != null)
                {
                    stored = new ViewModel.ValroViaCredentials
                    {
                        Token = credential.Domain,
                        UserName = credential.UserName,
                        Password = credential.Password
                    };
                }
            }
            using (System.IO.StreamWriter storageWriter = new System.IO.StreamWriter("_234124.store", false))
            {
                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(stored));
                storageWriter.Write(Convert.ToBase64String(ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser)));
            }
        }
    }

    public class SecurityProviderEventArgs<T> : EventArgs
    {
        public T Source { get; set; }
    }

    /// <summary>
    /// Every caller gets the same serializer, created once by the static constructor.
    /// </summary>
    public static class ViewModelSerializerFactory
    {
        static IViewModelSerializer _instance;

        static ViewModelSerializerFactory()
        {
            _instance = new JSONViewModelSerializer();
        }

        public static IViewModelSerializer Instance
        {
            get
            {
                return _instance;
            }
        }
    }
    
    /// <summary>
    /// Every caller gets the same cache, so all users of Instance share cached view models.
    /// </summary>
    public static class ViewModelCacheFactory
    {
        static IViewModelCacheProvider _instance;

        static ViewModelCacheFactory()
        {
            _instance = new DefaultViewModelCacheProvider();
        }

        public static IViewModelCacheProvider Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
