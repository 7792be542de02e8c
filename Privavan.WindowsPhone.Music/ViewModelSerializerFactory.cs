/*
 * Creates one JSONViewModelSerializer when the type is first used and always returns that
 * instance; there is no setter to replace it.
 */
namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// Exposes one shared view model serializer.
    /// </summary>
    public static class ViewModelSerializerFactory
    {
        private static IViewModelSerializer _instance;
        public static IViewModelSerializer Instance
        {
            get
            {
                return _instance;
            }
        }

        static ViewModelSerializerFactory()
        {
            _instance = new JSONViewModelSerializer();
        }
    }
}
