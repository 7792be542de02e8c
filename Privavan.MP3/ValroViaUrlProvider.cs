/*
 * Static table from ValroViaUrls keys to address strings, filled once by the static constructor
 * with one entry per listed key; Dictionary.Add throws if a key repeats.
 */
using System.Collections.Generic;

namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for UrlProvider
	/// </summary>
	public static class ValroViaUrlProvider
	{
		private static Dictionary<ValroViaUrls, string> _urlMap;

		static ValroViaUrlProvider()
		{
			_urlMap = new Dictionary<ValroViaUrls, string>();
			_urlMap.Add(ValroViaUrls.AuthenticationUrl, string.Empty);
			_urlMap.Add(ValroViaUrls.DataUrl, string.Empty);
			_urlMap.Add(ValroViaUrls.LockerPlayUrl, string.Empty);
			_urlMap.Add(ValroViaUrls.StorageUrl, string.Empty);
		}
	}
}
