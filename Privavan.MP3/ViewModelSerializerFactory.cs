/*
 * Holds the one serializer shared across the process: the static constructor creates a
 * JSONViewModelSerializer, and the authentication and locker data services deserialize through
 * Instance.
 */
namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for ViewModelSerializerFactory
	/// </summary>
	public static class ViewModelSerializerFactory
  {
    #region Properties and Methods

    private static IViewModelSerializer _instance;
    public static IViewModelSerializer Instance
    {
      get
      {
        return _instance;
      }
    }

    #endregion

    static ViewModelSerializerFactory()
    {
      _instance = new JSONViewModelSerializer();
    }
	}
}
