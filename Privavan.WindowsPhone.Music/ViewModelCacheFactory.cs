/*
 * Creates one DefaultViewModelCacheProvider when the type is first used and hands out that same
 * instance; BaseDataService reads and writes results through it, keyed by URL.
 */
namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// Exposes one shared cache of service results.
    /// </summary>
    public static class ViewModelCacheFactory
    {
        private static IViewModelCacheProvider _instance;
        public static IViewModelCacheProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        static ViewModelCacheFactory()
        {
            _instance = new DefaultViewModelCacheProvider();
        }
    }
}
