/*
 * Holds one process-wide music service: the static constructor creates a ValroViaMusicService
 * once, and Instance always returns that same object, with no way to replace it.
 */
namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for MusicServiceFactory
	/// </summary>
	public static class MusicServiceFactory
	{
    #region Properties and Methods

    private static IMusicService _instance;
    public static IMusicService Instance
    {
      get
      {
        return _instance;
      }
    }

    #endregion

    static MusicServiceFactory()
    {
      _instance = new ValroViaMusicService();
    }
	}
}
