/*
 * Authentication service against the shop API base address, whose responses are read as an
 * AuthenticationToken through the shared serializer.
 */
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.Music.ValroVia
{
	public class AuthenticationService : BaseDataService<AuthenticationOperations>
	{
		protected override object DeserializeResult(string result)
		{
			return ViewModelSerializerFactory.Instance.Deserialize<AuthenticationToken>(result);
		}

		protected override string BaseUrl
		{
			get { return "https://shop.valrovia.com/api/v1/"; }
		}
	}
}
