/*
 * Storage service against the content address; any call to DeserializeResult throws
 * NotSupportedException.
 */
using System;

namespace Privavan.Windows.Music.ValroVia
{
	public class LockerStorageService : BaseDataService<LockerStorageOperations>
	{
		protected override object DeserializeResult(string result)
		{
			throw new NotSupportedException();
		}

		protected override string BaseUrl
		{
			get { return "http://content.valrovia.com/storage/"; }

		}
	}
}
