/*
 * A key-to-object cache; BaseDataService keys downloaded results by their request URL string.
 */
namespace Privavan.WindowsPhone.Music
{
    public interface IViewModelCacheProvider
    {
        bool CacheItemExists(object key);
        void SetCacheItem(object key, object instance);
        T GetCacheItem<T>(object key);
        object GetCacheItem(object key);
    }
}
