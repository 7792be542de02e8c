/*
 * Locker data service against the ws API base address; each response is read as the caller's
 * chosen type T through the shared serializer.
 */
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.Music.ValroVia
{
	public class LockerDataService<T> : BaseDataService<LockerDataOperations>
	{
		protected override object DeserializeResult(string result)
		{
			return ViewModelSerializerFactory.Instance.Deserialize<T>(result);
		}

		protected override string BaseUrl
		{
			get { return "https://ws.valrovia.com/api/v1/"; }
		}
	}
}
