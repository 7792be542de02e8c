using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Privavan.Windows.Music;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// Builds a ValroVia service URL from an operation and its parameters, downloads it and hands
    /// the deserialized result to the callback. Results that ask to be cached are kept by URL, and
    /// a later request for the same URL is answered from the cache.
    /// </summary>
    /// <typeparam name="T">The service's operations.</typeparam>
    public abstract class BaseDataService<T> : IDataService<T>
    {
        protected abstract string BaseUrl { get; }

        protected virtual object DeserializeResult(string result)
        {
            throw new NotSupportedException();
        }

        public virtual Uri CreateServiceEndpoint(T operation, ServiceParameters parameters)
        {
            var uri = new Uri(AppendParametersToUrl(BaseUrl, operation.ToString(), parameters));
            // Constants.ServiceHost, when set, replaces scheme, host and port, keeping path and query
            return string.IsNullOrEmpty(Constants.ServiceHost) ? uri : new Uri(new Uri(Constants.ServiceHost), uri.PathAndQuery);
        }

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
                client.DownloadStringAsync(uri, new DataTransportPair { Uri = uri, Callback = callback });
            }
        }

        protected virtual void DataService_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            var transport = (DataTransportPair)e.UserState;

            // A failed download is handed on as an empty reply, which the services turn into an
            // empty result or a failed authentication.
            var result = DeserializeResult(e.Error == null && !e.Cancelled ? e.Result : string.Empty);

            var cacheable = result as ICacheable;
            if (cacheable != null && cacheable.ShouldCache)
            {
                ViewModelCacheFactory.Instance.SetCacheItem(((Uri)transport.Uri).OriginalString, result);
            }

            transport.Callback.GetType().GetMethod("Invoke").Invoke(transport.Callback, new[] { result });
        }

        protected virtual string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
        {
            if (parameters == null || !parameters.Keys.Any())
                return url;

            var parameterList = new List<string>();
            foreach (var key in parameters.Keys)
            {
                parameterList.Add(string.Format("{0}={1}", key, HttpUtility.UrlEncode(parameters.GetParameter(key))));
            }

            return url + operation + "?" + string.Join("&", parameterList.ToArray());
        }
    }
}
