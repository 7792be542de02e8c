/*
 * Data service for sign-in calls: it fixes the base address for its operations and turns each
 * response body into an AuthenticationToken through the shared view-model serializer.
 */
using Privavan.MP3.ViewModel;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for AuthenticationService
	/// </summary>
	public class AuthenticationService : BaseDataService<AuthenticationOperations>
	{
    protected override object DeserializeResult(string result)
    {
      return ViewModelSerializerFactory.Instance.Deserialize<AuthenticationToken>(result);
    }

    protected override string BaseUrl
    {
      get {return "https://shop.valrovia.com/api/v1/";}
    }

	}
}
