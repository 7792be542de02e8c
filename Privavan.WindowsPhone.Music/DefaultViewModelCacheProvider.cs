/*
 * Holds view model instances in an in-memory dictionary keyed by any object. Both getters throw
 * KeyNotFoundException on a missing key, and CacheItemExists does not.
 */
using System.Collections.Generic;

namespace Privavan.WindowsPhone.Music
{
    public class DefaultViewModelCacheProvider : IViewModelCacheProvider
    {
        private Dictionary<object, object> dataCache;

        public DefaultViewModelCacheProvider()
        {
            dataCache = new Dictionary<object, object>();
        }

        public void SetCacheItem(object key, object instance)
        {
            dataCache[key] = instance;
        }

        public T GetCacheItem<T>(object key)
        {
            return (T) dataCache[key];
        }

        public object GetCacheItem(object key)
        {
            return dataCache[key];
        }

        public bool CacheItemExists(object key)
        {
            try
            {
                // A missing key throws here and is caught as false; a key stored with a null
                // instance also reports false.
                return dataCache[key] != null;
            } catch
            {
                return false;
            }
        }
    }
}
