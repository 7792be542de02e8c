/*
 * Holds one process-wide IMusicService, created once by the static constructor and exposed
 * read-only through Instance, so every caller gets the same object.
 */
namespace Privavan.Windows.Music
{
    public static class MusicServiceFactory
    {
        #region Private Members

        private static IMusicService _instance;

        #endregion

        #region Singleton Property

        public static IMusicService Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Constructors

        static MusicServiceFactory()
        {
            _instance = new ValroViaMusicService();
        }

        #endregion

    }
}
