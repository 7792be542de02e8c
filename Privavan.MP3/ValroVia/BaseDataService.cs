/*
 * Builds request URIs for a web service and fetches the reply as a string in the background. A
 * subclass supplies the base URL and turns the reply text into a result object.
 * CreateServiceEndpoint and AppendParametersToUrl produce the address, and InvokeAsynch hands the
 * caller's callback to WebClient as its user state. The completion handler then deserializes the
 * reply and passes the result to that callback.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Reflection;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for BaseDataService
	/// </summary>
	public abstract class BaseDataService<T> : IDataService<T>
	{
    protected abstract string BaseUrl { get; }

    protected abstract object DeserializeResult(string result);

    /// <summary>
    /// The operation's ToString() becomes the path segment after BaseUrl, and the parameters become
    /// the query string.
    /// </summary>
    public virtual Uri CreateServiceEndpoint(T operation, ServiceParameters parameters)
    {
      Uri uri = new Uri(this.AppendParametersToUrl(this.BaseUrl, operation.ToString(), parameters));
      // "serviceHost" points every service at another scheme, host and port, keeping path and query
      string serviceHost = ConfigurationManager.AppSettings["serviceHost"];
      return string.IsNullOrEmpty(serviceHost) ? uri : new Uri(new Uri(serviceHost), uri.PathAndQuery);
    }

    /// <summary>
    /// Each call uses a fresh WebClient. The callback travels as the download's user state, so the
    /// completion handler needs no other shared state to find it.
    /// </summary>
    public virtual void InvokeAsynch<TResult>(Uri uri, Action<TResult> callback)
    {
      WebClient client = new WebClient();
      client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DataService_DownloadStringCompleted);
      client.DownloadStringAsync(uri, callback);
    }

    protected virtual void DataService_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
    {
      // A download started without a callback is dropped silently.
      if (e.UserState != null)
      {
        // A failed or cancelled download has no result; it is handed on as an empty reply.
        object result = this.DeserializeResult(e.Error == null && !e.Cancelled ? e.Result : string.Empty);
        // The handler is not generic, so the callback's delegate Invoke is called through
        // reflection. The deserialized object must therefore be assignable to the callback's
        // TResult, or the call throws.
        MethodInfo invokeMethod = e.UserState.GetType().GetMethod("Invoke");
        invokeMethod.Invoke(e.UserState, new object[] { result });
      }
    }

    /// <summary>
    /// For example, with url "u/", operation "lockerData" and parameters output=json and
    /// type=artist, the result is "u/lockerData?output=json&amp;type=artist". Only the values are
    /// URL-encoded, and the pairs follow the dictionary's enumeration order.
    /// </summary>
    protected virtual string AppendParametersToUrl(string url, string operation, Dictionary<string, string> parameters)
    {
      bool hasParameters = parameters != null && parameters.Keys.Count > 0;
      if (!hasParameters)
        return url + operation;

      List<string> formattedParameters = new List<string>();
      foreach (string key in parameters.Keys)
        formattedParameters.Add(string.Format("{0}={1}", key, WebUtility.UrlEncode(parameters[key])));

      return url + operation + "?" + string.Join("&", formattedParameters.ToArray());
    }
	}
}
