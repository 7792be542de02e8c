/*
 * A cache of objects under string keys, with each key derived from the instance itself.
 */
namespace Privavan.MP3
{
    public interface IViewModelCacheProvider
    {
        bool CacheItemExists(string key);
        void SetCacheItem(string key, object instance);
        T GetCacheItem<T>(string key);
        string ComputeCacheKey(object instance);
    }
}
