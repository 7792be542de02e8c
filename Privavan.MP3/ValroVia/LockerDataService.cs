/*
 * Parses locker listing responses into collection type T through the shared serializer; T must
 * derive from ViewModelCollection, so each result can carry a summary.
 */
using Privavan.MP3.ViewModel;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for LockerDataService
	/// </summary>
	public class LockerDataService<T> : BaseDataService<LockerDataOperations>
    where T : ViewModelCollection
  {
    protected override object DeserializeResult(string result)
    {
      return ViewModelSerializerFactory.Instance.Deserialize<T>(result);      
    }

    protected override string BaseUrl
    {
      get 
      {
        return "http://ws.valrovia.com/api/v1/";
      }
    }
	}
}
