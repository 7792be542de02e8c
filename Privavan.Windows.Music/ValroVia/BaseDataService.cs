/*
 * Common request path for the locker services. A subclass supplies the base URL and the conversion
 * from reply text to an object. This class builds the URL, answers it from the shared view-model
 * cache or downloads it, and hands the result to the caller's typed callback. The URL's
 * OriginalString is the cache key, and the Uri travels with the callback as the download's user
 * state, so identical operations and parameters map to the same cache entry.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace Privavan.Windows.Music.ValroVia
{
	public abstract class BaseDataService<T> : IDataService<T>
	{
		protected abstract string BaseUrl { get; }

		protected abstract object DeserializeResult(string result);

		public virtual Uri CreateServiceEndpoint(T operation, ServiceParameters parameters)
		{
			var uri = new Uri(AppendParametersToUrl(BaseUrl, operation.ToString(), parameters));
			// "serviceHost" points every service at another scheme, host and port, keeping path and query
			var serviceHost = ConfigurationManager.AppSettings["serviceHost"];
			return string.IsNullOrEmpty(serviceHost) ? uri : new Uri(new Uri(serviceHost), uri.PathAndQuery);
		}

		/// <summary>
		/// A cached entry calls back at once on the calling thread and makes no request. Otherwise
		/// the callback runs from the WebClient completion handler.
		/// </summary>
		public virtual void InvokeAsynch<T1>(Uri uri, Action<T1> callback)
		{
			if (ViewModelCacheFactory.Instance.CacheItemExists(uri.OriginalString))
			{
				callback(ViewModelCacheFactory.Instance.GetCacheItem<T1>(uri.OriginalString));
			}
			else
			{
				var client = new WebClient();
				client.DownloadStringCompleted += DataService_DownloadStringCompleted;
				client.DownloadStringAsync(uri, new Tuple<object, object>(uri, callback));
			}
		}

		/// <summary>
		/// The callback is typed only as object here, so it is called by reflection through its
		/// delegate's Invoke method, with the deserialized result as the only argument. Results
		/// that are ICacheable with ShouldCache true are stored under the request URL before the
		/// callback runs.
		/// </summary>
		protected virtual void DataService_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			if (e.UserState != null)
			{
				// A failed or cancelled download has no result; it is handed on as an empty reply.
				var reply = e.Error == null && !e.Cancelled ? e.Result : string.Empty;
				// A debug setting of "true", in any letter case, appends each reply to JSON.txt
				// with a line break after every closing brace.
				var debugSetting = ConfigurationManager.AppSettings["debug"];
				if (!string.IsNullOrEmpty(debugSetting) && string.Compare(debugSetting, "true", true) == 0)
				{
					using (var sw = new StreamWriter("JSON.txt", true))
					{
						sw.WriteLine(reply.Replace("}", "}" + Environment.NewLine));
						sw.Close();
					}
				}
				
				var result = DeserializeResult(reply);

				var callbackInfo = (Tuple<object, object>)e.UserState;

				var callback = callbackInfo.Item2;
				var uri = callbackInfo.Item1 as Uri;

				var type = callback.GetType();

				var handler = type.GetMethod("Invoke");

				if (result is ICacheable)
				{
					if (((ICacheable)result).ShouldCache)
					{
						ViewModelCacheFactory.Instance.SetCacheItem(uri.OriginalString, result);
					}
				}

				handler.Invoke(callback, new[] { result });
			}
		}

		protected virtual string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
		{
			if (parameters == null || !parameters.Keys.Any())
			{
				return url;
			}

			var parameterStrings = new System.Collections.Generic.List<string>();
			foreach (var key in parameters.Keys)
			{
				parameterStrings.Add(string.Format("{0}={1}", key, WebUtility.UrlEncode(parameters.GetParameter(key))));
			}

			return url + operation + "?" + string.Join("&", parameterStrings.ToArray());
		}
	}
}
