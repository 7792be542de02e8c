/*
 * Cache provider placeholder behind the view-model cache interface: the constructor creates a
 * string-keyed object dictionary for each instance, but the existence check never consults it.
 */
using System;
using System.Collections.Generic;

namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for DefaultViewModelCacheProvider
	/// </summary>
	public class DefaultViewModelCacheProvider : IViewModelCacheProvider
	{
    private Dictionary<string, object> dataCache;
        
    public DefaultViewModelCacheProvider()
    {
      this.dataCache = new Dictionary<string, object>();
    }
    
    public  void SetCacheItem(string key, object instance)
    {
      throw new NotSupportedException("Intentionally Left Unimplmented");
    }

    public  T GetCacheItem<T>(string key)
    {
      throw new NotSupportedException("Intentionally Left Unimplmented");
    }

    public  string ComputeCacheKey(object instance)
    {
      throw new NotSupportedException("Intentionally Left Unimplmented");
    }

    /// <summary>
    /// Answers false for every key, so callers that test a key before fetching it treat everything
    /// as uncached.
    /// </summary>
    public  bool CacheItemExists(string key)
    {
      return false;
    }
	}
}
