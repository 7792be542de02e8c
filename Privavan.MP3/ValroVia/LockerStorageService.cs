/*
 * Data service rooted at the storage content address; LockerPlayerService inherits that base
 * address and overrides only how parameters are joined onto it.
 */
using System;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for LockerStorageService
	/// </summary>
	public class LockerStorageService : BaseDataService<LockerStorageOperations>
	{
    protected override object DeserializeResult(string result)
    {
      throw new NotSupportedException("Intentionally left unimplmented.");
    }
    protected override string BaseUrl { get { return "http://content.valrovia.com/storage/"; } }
	}
}
