/*
 * Exposes one shared music service, created in the static constructor before Instance is first
 * read and never replaced, since Instance has no setter.
 */
namespace Privavan.WindowsPhone.Music
{
    public static class MusicServiceFactory
    {
        private static IMusicService _instance;
        public static IMusicService Instance
        {
            get
            {
                return _instance;
            }
        }

        static MusicServiceFactory()
        {
            _instance = new ValroViaMusicService();
        }
    }
}
